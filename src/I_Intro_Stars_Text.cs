/*
 * Fades the material's alpha in over 3 s from 1.5 s, holds it full from 4.5 s, and fades it out
 * over 3 s from 7 s.
 */
using UnityEngine;

public class I_Intro_Stars_Text : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Invoke("Show", 1.5f);
		Invoke("Hide", 7f);
	}
	
	void Show()
	{
		LeanTween.value(gameObject, Fade_S, 0, 1.0f, 3f).setEase(LeanTweenType.easeInQuad);
	}
	
	void Hide()
	{
		LeanTween.value(gameObject, Fade_S, 1.0f, 0, 3f).setEase(LeanTweenType.easeOutSine);
	}
	
	void Fade_S(float alpha)
	{
		gameObject.renderer.material.SetColor("_Color", new Color(1, 1, 1, alpha));
	}
	
}

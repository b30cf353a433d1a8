/*
 * Plays the house audio only when A_BEARPlay's light is On, and fades the smoke object's alpha to
 * 1 or 0 over 0.2 s with linear easing.
 */
using UnityEngine;

public class I_Intro_bearHouse : MonoBehaviour 
{
	public GameObject smokeObj;
	// Use this for initialization
	void Start () 
	{
	}
	
	void StartBearHouse()
	{
		if(A_BEARPlay.s_estatusLight == ELightStatus.On)
		{
			audio.Play();
		}
	}
	
	void FadeIn(GameObject obj,float time)
	{
		iTween.FadeTo(obj,iTween.Hash("alpha",1,"time",time,"easetype",iTween.EaseType.linear));
	}
	
	void FadeOut(GameObject obj,float time)
	{
		iTween.FadeTo(obj,iTween.Hash("alpha",0,"time",time,"easetype",iTween.EaseType.linear));
	}
	
	void SmokeFadeIn()
	{
		FadeIn(smokeObj,0.2f);
	}
	
	void SmokeFadeOut()
	{
		FadeOut(smokeObj,0.2f);
	}
	
}

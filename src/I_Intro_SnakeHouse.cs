/*
 * Plays the house's audio when B_SNAKEPlay's light status is On. It fades each of two smoke
 * objects' alpha to 1 or 0 over 0.2 seconds with linear easing through iTween.
 */
using UnityEngine;

public class I_Intro_SnakeHouse : MonoBehaviour 
{
	public GameObject smoke1Obj;
	public GameObject smoke2Obj;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void StartSnakeHouse()
	{
		// With the light in any other state the sound stays silent.
		if(B_SNAKEPlay.s_estatusLight == ELightStatus.On)
		{
			audio.Play();
		}
	}
	
	void Smoke1FadeIn()
	{
		FadeIn(smoke1Obj,0.2f);
	}
	
	void Smoke1FadeOut()
	{
		FadeOut(smoke1Obj,0.2f);
	}
	
	
	void FadeIn(GameObject obj,float time)
	{
		iTween.FadeTo(obj,iTween.Hash("alpha",1,"time",time,"easetype",iTween.EaseType.linear));
	}
	
	void FadeOut(GameObject obj,float time)
	{
		iTween.FadeTo(obj,iTween.Hash("alpha",0,"time",time,"easetype",iTween.EaseType.linear));
	}
	
	void Smoke2FadeIn()
	{
		FadeIn(smoke2Obj,0.2f);
	}
	
	void Smoke2FadeOut()
	{
		FadeOut(smoke2Obj,0.2f);
	}
}

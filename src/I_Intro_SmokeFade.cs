using UnityEngine;

public class I_Intro_SmokeFade : MonoBehaviour 
{
	public Transform targetVis;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void FadeIn()
	{
	}
	
	/// <summary>
	/// Fades this object to fully transparent over one second.
	/// </summary>
	void FadeOut()
	{
		iTween.FadeTo(gameObject,0,1);
	}
	
}

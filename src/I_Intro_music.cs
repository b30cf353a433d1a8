using UnityEngine;

public class I_Intro_music : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Tweens the volume to 0 at pitch 1 over two seconds.
	/// </summary>
	void MusicFadeOut()
	{
		iTween.AudioTo(gameObject,0,1,2);
	}
		
}

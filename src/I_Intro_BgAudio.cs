using UnityEngine;

public class I_Intro_BgAudio : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AtmoFadeIn();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//atmo fade out in   5.13--2
	void AtmoFadeIn(){
		// Playback starts first so the volume ramp to 1 over two seconds is heard.
		audio.Play();
		iTween.AudioTo(this.gameObject, 1f ,1f ,2f);
	}
	
	void AtmoFadeOut(){
		// Ramps volume to 0 but leaves the source playing.
		iTween.AudioTo(this.gameObject, 0f ,1f ,2f);
	}
}

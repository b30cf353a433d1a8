/*
 * Plays a sound for each flea animation as it starts: Start builds a map from animation state
 * names to inspector-assigned clips, and animBegin looks up the name and plays the matching clip
 * on one shared AudioSource. Going to sleep also triggers the light-switch sound and, 8 seconds
 * later, a good-night line through audioCommon.
 */
using UnityEngine;
using System.Collections.Generic;

public class D_FLEAAudio : MonoBehaviour {

	public AudioClip m_acIdle;
	public AudioClip m_acF1Tap1;
	public AudioClip m_acF1Tap2;
	public AudioClip m_acF1Tap3;
	public AudioClip m_acF2Tap1;
	public AudioClip m_acF2Tap2;
	public AudioClip m_acF2Tap3;
	public AudioClip m_acF3Tap1;
	public AudioClip m_acF3Tap2;
	public AudioClip m_acF3Tap3;
	public AudioClip m_acGoToSleep;
	public AudioClip m_acSleepLoop;
	public AudioClip m_acF1Tap4;
	public AudioClip m_acF2Tap4;
	public AudioClip m_acF3Tap4;
	public AudioClip m_acUnexpected;
	public AudioSource m_asFeal;

	private Dictionary<string, AudioClip> m_mapAnAu;

	// Use this for initialization
	void Start () {
		// Dictionary.Add throws on a duplicate key, so every state name here must appear once.
		m_mapAnAu = new Dictionary<string, AudioClip> ();
		m_mapAnAu.Add ("Idle", m_acIdle);
		m_mapAnAu.Add ("F01_Tap1", m_acF1Tap1);
		m_mapAnAu.Add ("F01_Tap2", m_acF1Tap2);
		m_mapAnAu.Add ("F01_Tap3", m_acF1Tap3);
		m_mapAnAu.Add ("F02_Tap1", m_acF2Tap1);
		m_mapAnAu.Add ("F02_Tap2", m_acF2Tap2);
		m_mapAnAu.Add ("F02_Tap3", m_acF2Tap3);
		m_mapAnAu.Add ("F03_Tap1", m_acF3Tap1);
		m_mapAnAu.Add ("F03_Tap2", m_acF3Tap2);
		m_mapAnAu.Add ("F03_Tap3", m_acF3Tap3);
		m_mapAnAu.Add ("GoToSleep", m_acGoToSleep);
		m_mapAnAu.Add ("SleepLoop", m_acSleepLoop);		
		m_mapAnAu.Add ("SleepF01_Tap", m_acF1Tap4);	
		m_mapAnAu.Add ("SleepF02_Tap", m_acF2Tap4);	
		m_mapAnAu.Add ("SleepF03_Tap", m_acF3Tap4);	
		m_mapAnAu.Add ("Unexpected", m_acUnexpected);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void animBegin(string nameAnim){
		// Runs before the clip lookup, so the light-switch sound and the delayed good-night come
		// on top of the GoToSleep clip.
		if(nameAnim == "GoToSleep"){
			gameObject.GetComponent<audioCommon>().playLightSwitch();
			Invoke("sayGoodNight",8f);
		}

		// A name with no entry leaves the source's current clip alone instead of throwing
		// KeyNotFoundException.
		if (m_mapAnAu.ContainsKey (nameAnim)) {
			m_asFeal.clip = m_mapAnAu [nameAnim];
			m_asFeal.Play ();
		} else {
		}
	}

	void sayGoodNight(){
		gameObject.GetComponent<audioCommon>().sayGoodNight();
	}
}

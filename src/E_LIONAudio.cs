using UnityEngine;
using System.Collections.Generic;

public class E_LIONAudio : MonoBehaviour {

	public AudioClip m_acIdle;
	public AudioClip m_acTap1;
	public AudioClip m_acTap2;
	public AudioClip m_acTap3;
	public AudioClip m_acStartSleep;
	public AudioClip m_acSleepLoop;
	public AudioClip m_acTap4;
	public AudioSource m_asLion;

	private Dictionary<string, AudioClip> m_mapAnAu;

	// Use this for initialization
	void Start () {
		m_mapAnAu = new Dictionary<string, AudioClip> ();
		m_mapAnAu.Add ("Idle", m_acIdle);
		m_mapAnAu.Add ("tap1", m_acTap1);
		m_mapAnAu.Add ("tap2", m_acTap2);
		m_mapAnAu.Add ("tap3", m_acTap3);
		m_mapAnAu.Add ("startSleep", m_acStartSleep);
		m_mapAnAu.Add ("sleep", m_acSleepLoop);
		m_mapAnAu.Add ("blink", m_acTap4);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void animBegin(string nameAnim){
		// Unknown names keep the previous clip assigned and play nothing new.
		if (m_mapAnAu.ContainsKey (nameAnim)) {
			m_asLion.clip = m_mapAnAu [nameAnim];
			m_asLion.Play ();
		} else {
		}

		if (nameAnim == "startSleep") {
			gameObject.GetComponent<audioCommon> ().playLightSwitch ();
			Invoke ("sayGoodNight", 5f);
		}
	}

	void sayGoodNight(){
		gameObject.GetComponent<audioCommon> ().sayGoodNight ();
	}

	void onLoadNextScene(){
		// Drops the clip from the source, so a later Play call has no clip to play.
		m_asLion.clip = null;
	}
}

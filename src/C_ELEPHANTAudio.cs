/*
 * Plays the elephant's voice clip for each animation name passed to animBegin, looking it up in a
 * table that Start builds from the inspector clips and the object's own AudioSource. The bedtime
 * animation also plays the shared light-switch sound right away and the good-night line three
 * seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_ELEPHANTAudio : MonoBehaviour {
	public AudioClip m_acIdle = null;
	public AudioClip m_acTap1 = null;
	public AudioClip m_acTap2 = null;
	public AudioClip m_acTap3 = null;
	public AudioClip m_acStartSleep = null;
	public AudioClip m_acSleepLoop = null;
	public AudioClip m_acTap4 = null;
	public AudioClip m_acStartMosquito = null;
	public AudioClip m_acMosquitoLoop = null;
	public AudioClip m_acMosquitoEnd = null;
	private AudioSource m_asElephant = null;
	private Dictionary<string,AudioClip> m_mapAnAu = null;

	void Start () {
		m_asElephant = GetComponent<AudioSource>();
		m_mapAnAu = new Dictionary<string, AudioClip> ();
		m_mapAnAu.Add ("idle", m_acIdle);
		m_mapAnAu.Add("tap1",m_acTap1);
		m_mapAnAu.Add("tap2_balance",m_acTap2);
		m_mapAnAu.Add("tap3_confetti",m_acTap3);
		m_mapAnAu.Add("startSleep",m_acStartSleep);
		m_mapAnAu.Add("sleepLoop",m_acSleepLoop);
		m_mapAnAu.Add("startMosquito", m_acStartMosquito);
		m_mapAnAu.Add("MosquitoLoop", m_acMosquitoLoop);
		m_mapAnAu.Add("endMosquito", m_acMosquitoEnd);
		m_mapAnAu.Add ("tap4", m_acTap4);
	}
	
	void Update () {
	}
	
	void animBegin(string nameAnim) {
		// Unmapped names leave the current clip untouched. For startSleep, the voice clip starts
		// before the light-switch sound is requested.
		if(m_mapAnAu.ContainsKey(nameAnim)) {
			m_asElephant.clip = m_mapAnAu[nameAnim];
			m_asElephant.Play();
		} else {
		}
		if(nameAnim == "startSleep") {
			gameObject.GetComponent<audioCommon>().playLightSwitch();
			Invoke("sayGoodNight",3.0f);
		}
	}
	
	void sayGoodNight() {
		gameObject.GetComponent<audioCommon>().sayGoodNight();
	}
	
	void onLoadNextScene() {
		m_asElephant.clip = null;
	}
}

/*
 * Plays the bear's voice clip that matches each animation name passed to animBegin, using a
 * name-to-clip table that Start builds, so Start must run before the first animBegin call. When
 * the bedtime animation starts, it also schedules the shared good-night line three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class A_BEARAudio : MonoBehaviour {
	public AudioClip m_acIdle = null;
	public AudioClip m_acTap1 = null;
	public AudioClip m_acTap2T1 = null;
	public AudioClip m_acTap2T2 = null;
	public AudioClip m_acTap2T3 = null;
	public AudioClip m_acTap3 = null;
	public AudioClip m_acStartSleep = null;
	public AudioClip m_acSleepLoop = null;
	public AudioClip m_acTap4 = null;
	public AudioClip m_acUnexpected = null;
	public AudioSource m_asBear = null;
	/// <summary>
	/// Keys are Animator state names. Dictionary.Add throws on a repeated key, so each name may
	/// appear only once.
	/// </summary>
	private Dictionary<string,AudioClip> m_mapAnAu = null;

	public AudioSource m_asGoodNight = null;
	private AudioClip m_acGoodNight = null;
	private string nameGoodNight;

	void Start () {
		m_mapAnAu = new Dictionary<string,AudioClip>();
		m_mapAnAu.Add("idle",m_acIdle);
		m_mapAnAu.Add("tap1_hums",m_acTap1);
		m_mapAnAu.Add("tap2_balloonTrick1",m_acTap2T1);
		m_mapAnAu.Add("tap2_balloonTrick2",m_acTap2T2);
		m_mapAnAu.Add("tap2_balloonTrick3",m_acTap2T3);
		m_mapAnAu.Add("tap3_pop",m_acTap3);
		m_mapAnAu.Add("startSleep_blow",m_acStartSleep);
		m_mapAnAu.Add("SleepLoop",m_acSleepLoop);
		m_mapAnAu.Add("tap4_sleepHums",m_acTap4);
		m_mapAnAu.Add("unexpected",m_acUnexpected);
	}

	void Update () {
	}

	void animBegin(string nameAnim) {
		if(nameAnim == "startSleep_blow") {
			Invoke("sayGoodNight",3.0f);
		}
		// Names with no entry leave the current clip untouched.
		if(m_mapAnAu.ContainsKey(nameAnim)) {
			m_asBear.clip = m_mapAnAu[nameAnim];
			m_asBear.Play();
		} else {
		}
	}

	void sayGoodNight() {
		gameObject.GetComponent<audioCommon>().sayGoodNight();
	}

	void onLoadNextScene() {
		m_asBear.clip = null;
	}
}

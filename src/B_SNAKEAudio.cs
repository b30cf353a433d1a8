/*
 * Maps the snake's animation names to voice clips and plays the matching clip on m_asSnake as each
 * animation begins. Going to sleep also plays the shared light-switch sound at once and the
 * good-night line three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_SNAKEAudio : MonoBehaviour {
	public AudioClip m_acTap1 = null;
	public AudioClip m_acTap2 = null;
	public AudioClip m_acTap3 = null;
	public AudioClip m_acGoToSleep = null;
	public AudioClip m_acSleepLoop = null;
	public AudioSource m_asSnake = null;
	private Dictionary<string,AudioClip> m_mapAnAu = null;

	void Start () {
		m_mapAnAu = new Dictionary<string,AudioClip>();
		m_mapAnAu.Add("N02_TailAction",m_acTap1);
		m_mapAnAu.Add("N03_SpoonAction",m_acTap2);
		m_mapAnAu.Add("N05_BallAction",m_acTap3);
		m_mapAnAu.Add("N06_GoToSleep",m_acGoToSleep);
		m_mapAnAu.Add("N07_Sleep",m_acSleepLoop);
	}
	
	void Update () {
	}
	
	void animBegin(string nameAnim) {
		if(nameAnim == "N06_GoToSleep") {
			gameObject.GetComponent<audioCommon>().playLightSwitch();
			Invoke("sayGoodNight",3.0f);
		}
		// Names with no entry, such as the idle states, leave the current clip untouched.
		if(m_mapAnAu.ContainsKey(nameAnim)) {
			m_asSnake.clip = m_mapAnAu[nameAnim];
			m_asSnake.Play();
		} else {
		}
	}

	void sayGoodNight() {
		gameObject.GetComponent<audioCommon>().sayGoodNight();
	}

	void onLoadNextScene() {
		m_asSnake.clip = null;
	}
}

/*
 * Picks a sound clip for each animation name handed to animBegin and plays it on the rabbit's
 * audio source. startSleep also plays the shared light-switch sound and schedules a good-night
 * line, and onLoadNextScene clears the clip.
 */
using UnityEngine;

public class F_RABBITAudio : MonoBehaviour {
    public AudioClip m_acIdle;
    public AudioClip m_acTap1;
    public AudioClip m_acTap2;
    public AudioClip m_acTap3;
    public AudioClip m_acStartSleep;
    public AudioClip m_acSleepLoop1;
	public AudioClip m_acTap4;
	public AudioClip m_acSleepLoop2;
	public AudioClip m_acTap5;
	public AudioClip m_acSleepLoop3;
	public AudioSource m_asRabbit;

	audioCommon m_audioCommon;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void animBegin(string nameAnim) {
		switch(nameAnim){
		case "idle":
			m_asRabbit.clip = m_acIdle;
			break;
		case "tap1_oneSwipe":
			m_asRabbit.clip = m_acTap1;
			break;
		case "tap2_rocket":
			m_asRabbit.clip = m_acTap2;
			break;
		case "tap3_fallingStars":
			m_asRabbit.clip = m_acTap3;
			break;
		case "startSleep":
			m_asRabbit.clip = m_acStartSleep;
            gameObject.GetComponent<audioCommon>().playLightSwitch();
			// The good-night line comes six seconds after the light-switch sound.
			Invoke("sayGoodNight", 6f);
			break;
		case "SleepLoop1":
			m_asRabbit.clip = m_acSleepLoop1;
			break;
		case "tap4":
			m_asRabbit.clip = m_acTap4;
			break;
		case "SleepLoop2":
			m_asRabbit.clip = m_acSleepLoop2;
			break;
		case "tap5":
			m_asRabbit.clip = m_acTap5;
			break;
		case "SleepLoop3":
			m_asRabbit.clip = m_acSleepLoop3;
			break;
		}
		// A name with no case keeps the previous clip, and that clip still restarts.
		m_asRabbit.Play();
	}
    void sayGoodNight() {
        gameObject.GetComponent<audioCommon>().sayGoodNight();
    }

	void onLoadNextScene () {
		m_asRabbit.clip = null;
	}
}

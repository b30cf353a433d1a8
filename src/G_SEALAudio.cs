/*
 * Maps seal animation names to clips on one audio source. GoToSleep also sounds the light switch
 * and a delayed good-night line.
 */
using UnityEngine;

public class G_SEALAudio : MonoBehaviour {
    public AudioClip m_acIdle;
    public AudioClip m_acTap1;
    public AudioClip m_acTap2;
    public AudioClip m_acTap3;
	public AudioClip m_acTap4;
	public AudioClip m_acGoToSleep;
	public AudioClip m_acSleepLoop;
	public AudioClip m_acUnexpected;
	public AudioSource m_asSeal;
	audioCommon m_audioCommon;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void animBegin(string nameAnim) {
		AudioClip acNull = null; //可以为空
		switch(nameAnim){
		case "Idle":
			acNull = m_acIdle;
			break;
		case "Tap1":
			acNull = m_acTap1;
			break;
		case "Tap2":
			acNull = m_acTap2;
			break;
		case "Tap3":
			acNull = m_acTap3;
			break;
		case "GoToSleep":
			acNull = m_acGoToSleep;
            gameObject.GetComponent<audioCommon>().playLightSwitch();

            // The good-night line comes 2.2 seconds after the light switch.
            Invoke("sayGoodNight", 2.2f);
			break;
		case "SleepLoop":
			acNull = m_acSleepLoop;
			break;
		case "Tap4":
			acNull = m_acTap4;
			break;
		case "Unexpected":
			acNull = m_acUnexpected;
			break;
		}
		// An unmatched name leaves the source with no clip, so Play has nothing to sound.
		m_asSeal.clip = acNull;
		m_asSeal.Play();
	}
    void sayGoodNight() {
        gameObject.GetComponent<audioCommon>().sayGoodNight();
    }
	void onLoadNextScene () {
		m_asSeal.clip = null;
	}
}

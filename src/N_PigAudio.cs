/*
 * Plays the pig's voice to match its animation. animBegin chooses the clip for that name on
 * m_asPig and then calls Play. Names that are not listed keep the current clip, and Play starts it
 * again from the beginning. goToSleep schedules the good-night line for 1.95 seconds later. Both
 * extra sounds come from audioCommon on the same GameObject.
 */
using UnityEngine;

public class N_PigAudio : MonoBehaviour
{
    public AudioClip m_acIdle;
    public AudioClip m_acTap1;
    public AudioClip m_acTap2;
    public AudioClip m_acTap3;
    public AudioClip m_acTap4;
    public AudioClip m_acGoToSleep;
    public AudioClip m_acSleepLoop;
    public AudioSource m_asPig;
    private audioCommon m_audioCommon;
    // Use this for initialization
    void Start()
    {
    }

    void animBegin(string nameAnim)
    {
        switch (nameAnim)
        {
            case "idle":
                m_asPig.clip = m_acIdle;
                break;
            case "tap1_curtsey":
                m_asPig.clip = m_acTap1;
                break;
            case "tap2_3steps":
                m_asPig.clip = m_acTap2;
                break;
            case "tap3_ring":
                m_asPig.clip = m_acTap3;
                break;
			case "startsleep":
				// The clip is not changed here, so the Play after the switch replays whichever pig
				// clip was set last.
				PlaySwith();
				break;
            case "goToSleep":
                m_asPig.clip = m_acGoToSleep;
                Invoke("sayGoodNight", 1.95f);
                break;
            case "sleepLoop":
                m_asPig.clip = m_acSleepLoop;
                break;
            case "tap4":
                m_asPig.clip = m_acTap4;
                break;
            default:
                break;
        }

        m_asPig.Play();
    }

    void sayGoodNight()
    {
		gameObject.GetComponent<audioCommon>().sayGoodNight();
    }


    void PlaySwith()
    {
		gameObject.GetComponent<audioCommon>().playLightSwitch();
    }

    void onLoadNextScene()
    {
        // After this, Play has no clip until a listed name sets one.
        m_asPig.clip = null;
    }
}

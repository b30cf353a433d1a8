using UnityEngine;

public class M_MonkeyAudio : MonoBehaviour
{
    public AudioClip m_acIdle;
    public AudioClip m_acTap1;
    public AudioClip m_acTap2;
    public AudioClip m_acTap3;
    public AudioClip m_acTap4;
    public AudioClip m_acTap5;
    public AudioClip m_acGoToSleep1;
    public AudioClip m_acGoToSleep2;
    public AudioClip m_acSleepLoop1;
    public AudioClip m_acSleepLoop2;
    public AudioClip m_acUnexpected;
    public AudioClip m_acLongUnexpected;
    public AudioClip m_acShortUnexpected;
    public AudioSource m_asMonkey;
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
                m_asMonkey.clip = m_acIdle;
                break;
            case "tap1_drum":
                m_asMonkey.clip = m_acTap1;
                break;
            case "tap2_belly":
                m_asMonkey.clip = m_acTap2;
                break;
            case "tap3_book":
                m_asMonkey.clip = m_acTap3;
                break;
            case "goToBed01":
                m_asMonkey.clip = m_acGoToSleep1;
                PlaySwith();
                // The 0.4-second delay puts the good-night line after the switch sound that
                // PlaySwith has just started.
                Invoke("sayGoodNight", 0.4f);
                break;
            case "goToBed02":
                m_asMonkey.clip = m_acGoToSleep2;
                break;
            case "sleepLoop01":
                m_asMonkey.clip = m_acSleepLoop1;
                break;
            case "sleepLoop02":
                m_asMonkey.clip = m_acSleepLoop2;
                break;
            case "tap4":
                m_asMonkey.clip = m_acTap4;
                break;
            case "tap5":
                m_asMonkey.clip = m_acTap5;
                break;
            case "unexpected":
                m_asMonkey.clip = m_acUnexpected;
                break;
            case "unexpected_longe_idle":
                m_asMonkey.clip = m_acLongUnexpected;
                break;
            case "unexpected_short_idle":
                m_asMonkey.clip = m_acShortUnexpected;
                break;
            default:
                break;
        }

        // This runs for every name, including the default case. After onLoadNextScene has cleared
        // the clip, nothing is heard until a listed name sets a new one.
        m_asMonkey.Play();
    }

    void sayGoodNight()
    {
		// The component is fetched on every call. A GameObject without audioCommon fails here and
		// in PlaySwith.
		gameObject.GetComponent<audioCommon>().sayGoodNight();
    }


    void PlaySwith()
    {
		gameObject.GetComponent<audioCommon>().playLightSwitch();
    }

    void onLoadNextScene()
    {

        m_asMonkey.clip = null;
    }
}

/*
 * Runs the monkey scene. Start restores the persisted "aniplayed" counter, finds the animators and
 * the glowing switch plane, and loads dark textures for objects tagged BrightMonkey. If the static
 * light status is Off, it restores the sleeping pose. Update pulses the switch glow while the
 * light is on and sends tapped collider names to the light, body, back and hammock handlers. The
 * light status, the sleep-loop name and the glow flags are static, so they outlast reloads of this
 * scene. In autoplay, animBegin moves through a scripted list every 2 seconds after idle. The
 * scene leaves for "Setting" with activation held for 2.1 seconds.
 */
using UnityEngine;
using System;

public class M_MonkeyPlay : MonoBehaviour
{

    private Animator m_animatorMonkey;

    private Animator cocoanim;

    private GameObject m_goGlowing;
    private Material m_matSwitch;
    private int iTab = 0;
    /// <summary>
    /// Static, so it is shared across scene loads. The try-again screen sets it back to On.
    /// </summary>
    public static ELightStatus s_estatusLight = ELightStatus.On;
    private Material[] m_matBrightMonkey;
    private Texture2D[] m_texDarkMonkey;


    private static bool s_bGlowing = false;
    private static float s_fGlowMin;
    private float m_tmGlowingStart = 0;

    /// <summary>
    /// Turns into "sleepLoop02" after the first tap while the monkey sleeps, and later loads with
    /// the light off restore that loop.
    /// </summary>
    private static string s_nameSleep = "sleepLoop01";
    private string nameAnim;

    AsyncOperation async;

    int M_AniPlayed = 0;

    public GameObject starGlint;
    public GameObject[] bugbook;
    public GameObject[] bugmonkeybody;
    GameObject tap5audio;
    // Use this for initialization

    void Start()
    {

        // The first run stores 0. Later runs read back the count that PlayAniStart wrote.
        if (!PlayerPrefs.HasKey("aniplayed"))
        {
            PlayerPrefs.SetInt("aniplayed", M_AniPlayed);
        }
        else
        {
            M_AniPlayed = PlayerPrefs.GetInt("aniplayed");
        }

        m_animatorMonkey = GetComponent<Animator>();
        cocoanim = GameObject.Find("monkey_coconut").GetComponent<Animator>();
        m_goGlowing = GameObject.Find("planeGlowing");

        m_matSwitch = ((MeshRenderer)m_goGlowing.GetComponent(typeof(MeshRenderer))).material;

        GameObject[] goBrights = GameObject.FindGameObjectsWithTag("BrightMonkey");

        // This fills two parallel arrays. turnOffLight indexes both with the same i, and a null
        // dark texture leaves its material unchanged.
        funcCommon.loadDarkTexture(goBrights, out m_matBrightMonkey, out m_texDarkMonkey);

        // Once glowing has started in an earlier load, the plane shows at once. Otherwise it stays
        // hidden until startGlowing runs 5 seconds after Start.
        if (!s_bGlowing)
        {
            m_goGlowing.SetActive(false);
        }

        // Rebuilds the sleeping state: dark textures, the hat hidden in snowfall, the foot objects
        // shown, the stored sleep loop and the coconut animator stopped.
        if (s_estatusLight == ELightStatus.Off)
        {
            turnOffLight();
            CloseHat();
            CloseMonkeyFoot();
            playAnimation(s_nameSleep);
            cocoanim.enabled = false;
        }

        Invoke("startGlowing", 5);

        // The step list must exist before animBegin receives "idle", because MonkeyAutoPlay reads
        // it.
        if (J_MENU_Control.isautoplay)
        {
            AutoPlayAnimation();
        }

        PlayAniStart();
    }

    void animBegin(string nameAnim)
    {
        if (J_MENU_Control.isautoplay)
        {

            // Each idle start in autoplay plays the next scripted step 2 seconds later.
            if (nameAnim == "idle")
            {
                Invoke("MonkeyAutoPlay", 2.0f);
            }

            // Reaching the first sleep loop in autoplay leaves the scene 3 seconds later.
            if (nameAnim == "sleepLoop01")
            {
                Invoke("onTriggerBack", 3);
            }
        }
        else
        {
        }

    }
    // Update is called once per frame
    void Update()
    {
		// The A key turns the light off and leaves for Setting in a single press.
		if(Input.GetKeyDown(KeyCode.A))
		{
			onTriggerLight();
			onTriggerBack();
		}

        if (s_estatusLight == ELightStatus.On)
        {
            if (s_bGlowing)
            {
                Color oldColorTintColor = m_matSwitch.GetColor("_TintColor");

                // The alpha follows a 2-second triangle wave. At 2.5 seconds the fraction is 0.25,
                // so the alpha is 0.25 + 0.5 = 0.75. At 3.0 seconds it reaches the minimum of 0.5,
                // and at 4.0 seconds it is back at 1.0.
                float fGlowSecond = 2.0f;
                float fTimeGlowing = Time.time - m_tmGlowingStart;
                float fRemain = fTimeGlowing / fGlowSecond;
                float fGlowPercent = fRemain - Mathf.Floor(fRemain);
                // During the first 2 seconds after startGlowing, the alpha climbs from 0 to 1
                // while s_fGlowMin is 0.
                if (fTimeGlowing < fGlowSecond)
                {
                    oldColorTintColor.a = fGlowPercent;
                }
                else
                {
                    if (fGlowPercent < 0.5f)
                    {
                        s_fGlowMin = 0.5f;
                        oldColorTintColor.a = (0.5f - fGlowPercent);
                    }
                    else
                    {
                        oldColorTintColor.a = (fGlowPercent - 0.5f);
                    }
                }

                // s_fGlowMin is static. startGlowing sets it to 0 until the first falling half, and
                // it is 0.5 after that, including on later scene loads.
                oldColorTintColor.a += s_fGlowMin;
                m_matSwitch.SetColor("_TintColor", oldColorTintColor);
            }
        }

        // Tapping the light or the hammock also hides the book bugs for 0.2 seconds.
        String name = TouchContrl.SingleTouchCtrl().ColliderName();

        if (name != null)
        {
            switch (name)
            {
                case "goLight":
                    onTriggerLight();
                    BugBookVis2();
                    break;
                case "goMonkeyBody":
                    onTriggerMonkey();
                    break;
                case "goBack":
                    onTriggerBack();
                    break;
                case "HammockCollider":
                    OnTriggerJump();
                    BugBookVis2();
                    break;

                default:
                    break;
            }
        }


    }

    string[] AniName;
    System.Collections.Generic.List<string> AniNum;
    int playcount;
    public GameObject Switch;
    public GameObject[] monkeyfoot;

    void AutoPlayAnimation()
    {
        // The names ending in " 0" are Animator state names given to Animator.Play. playcount
        // indexes this array in order, and AniNum is used only for its Count.
        AniName = new string[] { "tap1_drum 0", "tap2_belly 0", "tap3_book 0", "tap5 0", "goToBed01" };
        AniNum = new System.Collections.Generic.List<string>(AniName);
    }

    void MonkeyAutoPlay()
    {
        if (AniNum.Count > 0)
        {
            playAnimation(AniName[playcount]);
            // The last step also turns the light off. That plays "goToBed01" again and cancels any
            // autoplay step still pending.
            if (AniName[playcount] == "goToBed01")
            {
                onTriggerLight();
            }

            playcount++;
        }
    }

    void ShowSweater()
    {
        foreach (GameObject o in bugmonkeybody)
            o.renderer.enabled = true;
    }

    /// <summary>
    /// With the light on and autoplay off, every third entry plays the short unexpected idle. For
    /// example, the stored counter goes 0, 1, 2, and the visit that reads 2 plays the idle and
    /// stores 0.
    /// </summary>
    void PlayAniStart()
    {

        if (!J_MENU_Control.isautoplay)
        {
            if (s_estatusLight == ELightStatus.On)
            {
                PlayMonkeyIdle();
                if (M_AniPlayed >= 2)
                {
                    foreach (GameObject o in bugmonkeybody)
                        o.renderer.enabled = false;
                    // The sweater objects stay hidden until ShowSweater runs 6 seconds later,
                    // unless a drum or hammock tap shows them sooner.
                    PlayShortUnexpected();
                    Invoke("ShowSweater", 6);
                    M_AniPlayed = 0;
                }
                else
                {
                    M_AniPlayed++;
                }

                PlayerPrefs.SetInt("aniplayed", M_AniPlayed);
            }
        }
    }


    void CloseMonkeyFoot()
    {
        foreach (GameObject o in monkeyfoot)
            o.SetActive(true);
    }


    void PlayShortUnexpected()
    {
        nameAnim = "unexpected_short_idle";
        foreach (GameObject o in bugmonkeybody)
            o.renderer.enabled = false;
        Invoke("ShowSweater", 6);
        playAnimation(nameAnim);
    }

    void PlayMonkeyIdle()
    {
        nameAnim = "idle";
        playAnimation(nameAnim);
    }

    void turnOffLight()
    {
        // Relies on both arrays from loadDarkTexture having the same length.
        for (int i = 0; i < m_matBrightMonkey.Length; i++)
        {
            if (m_texDarkMonkey[i])
            {
                m_matBrightMonkey[i].mainTexture = m_texDarkMonkey[i];
            }
        }

        Color oldColorTintColor = m_matSwitch.GetColor("_TintColor");
        oldColorTintColor.a = 0.0f;
        m_matSwitch.SetColor("_TintColor", oldColorTintColor);
        m_goGlowing.SetActive(false);
    }

    /// <summary>
    /// Only the On state does anything. When the light is already Off, nameAnim stays empty, so no
    /// animation plays, but the coconut animator is still disabled.
    /// </summary>
    void onTriggerLight()
    {
        nameAnim = "";

        if (s_estatusLight == ELightStatus.On)
        {
            turnOffLight();
            ShowSweater();
            s_estatusLight = ELightStatus.Off;
            CancelAutoFunction();
            CloseMonkeyFoot();
            // Dims the star glint to alpha 0.4 almost at once.
            iTween.FadeTo(starGlint, iTween.Hash("Alpha", 0.4f, "time", 0.01f, "easetype", iTween.EaseType.linear));
			nameAnim = "goToBed01";

        }
        else if (s_estatusLight == ELightStatus.Off)
        {
        }
        cocoanim.enabled = false;
        playAnimation(nameAnim);
    }

    void BugBookVis()
    {
        foreach (GameObject o in bugbook)
            o.SetActive(true);
    }

    /// <summary>
    /// Repeated taps within 0.2 seconds keep a single pending BugBookVis, so the book bugs come
    /// back once.
    /// </summary>
    void BugBookVis2()
    {
        foreach (GameObject o in bugbook)
            o.SetActive(false);
        if (!IsInvoking("BugBookVis"))
            Invoke("BugBookVis", 0.2f);
    }

    /// <summary>
    /// The hammock responds only while the light is on. It shows the sweater at once and cancels a
    /// pending delayed show.
    /// </summary>
    void OnTriggerJump(){
        if (s_estatusLight == ELightStatus.On)
        {
            nameAnim = "tap5";
            playAnimation(nameAnim);
            ShowSweater();
            if (IsInvoking("ShowSweater"))
            {
                CancelInvoke("ShowSweater");
            }
        }

    }

    void CancelOnTriggerBack()
    {
        if (IsInvoking("onTriggerBack"))
        {
            CancelInvoke("onTriggerBack");
        }
    }

    void CancelAutoFunction()
    {
        if (J_MENU_Control.isautoplay)
        {
            if (IsInvoking("MonkeyAutoPlay"))
            {
                CancelInvoke("MonkeyAutoPlay");
            }
        }
    }
    void onTriggerMonkey()
    {
        nameAnim = "";

        if (s_estatusLight == ELightStatus.On)
        {
            // Taps cycle through drum, belly, book and tap5. The counter then returns to 0, so the
            // fifth tap plays the drum again.
            iTab++;

            switch (iTab)
            {
                case 1:
                    nameAnim = "tap1_drum";
                    CancelAutoFunction();
                    ShowSweater();
                    if (IsInvoking("ShowSweater"))
                    {
                        CancelInvoke("ShowSweater");
                    }
                    BugBookVis2();
                    break;
                case 2:
                    nameAnim = "tap2_belly";
                    CancelAutoFunction(); 
                    break;
                case 3:
                    nameAnim = "tap3_book";
                    CancelAutoFunction(); 
                    break;
                case 4:
                    nameAnim = "tap5";
                    CancelAutoFunction();
                    BugBookVis2();
                    break;

                default:
                    break;
            }

            if (iTab == 4)
            {
                iTab = 0;
            }
        }
        else if (s_estatusLight == ELightStatus.Off)
        {
            if (!J_MENU_Control.isautoplay)
            {
                // While the light is off, a tap during "sleepLoop01" plays "goToBed02" and
                // switches the stored sleep loop. A tap during "sleepLoop02" plays "tap4". In any
                // other state nothing plays.
                AnimatorStateInfo stateInfo = m_animatorMonkey.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("sleepLoop01"))
                {
                    nameAnim = "goToBed02";
                    CloseHat();

                    s_nameSleep = "sleepLoop02";
                }
                else if (stateInfo.IsName("sleepLoop02"))
                {
                    nameAnim = "tap4";

                    s_nameSleep = "sleepLoop02";
                }
            }
        }

        playAnimation(nameAnim);
    }

    void CloseHat()
    {
        if (J_MENU_Control.snowState == J_MENU_Control.Snow.Snowfall)
        {
			// Runs only during snowfall. Find needs the hat object to be in the scene.
			GameObject.Find("MonkeyXmas_bright_hat_XmasAdd").renderer.enabled=false;
        }
    }

    void startGlowing()
    {
        // Restarts the glow timing, so the 0-to-1 ramp plays again from this moment.
        s_fGlowMin = 0f;
        m_goGlowing.SetActive(true);
        s_bGlowing = true;
        m_tmGlowingStart = Time.time;
    }

    void onTriggerBack()
    {
        // Already leaving: a second load would queue behind the held one and stall.
        if (async != null) return;
        GameObject.Find("DarkObj").SendMessage("TurnDark");
        async = Application.LoadLevelAsync("Setting");
        // The loaded scene waits until LoadSetting runs 2.1 seconds later, which leaves time for
        // the TurnDark fade.
        async.allowSceneActivation = false;
        Invoke("LoadSetting", 2.1f);
        if (J_MENU_Control.isautoplay)
        {
            GameObject.Find("goPlaceHome").SendMessage("CloseSTopBtnAsyn");
        }
        I_Intro_SceneSelection.IsSetting = true;
    }

    void LoadSetting()
    {
        async.allowSceneActivation = true;
    }

    void playAnimation(string nameAnim)
    {
        // Handlers that leave nameAnim empty reach this point without changing the animation.
        if (nameAnim != string.Empty)
        {
            m_animatorMonkey.Play(nameAnim, 0);
        }
    }
}

/*
 * Drives a seal's Animator from taps on named colliders, switching between a lit state and a dark
 * sleeping state and pulsing a glow plane's alpha. Static fields carry the light status, glow and
 * broken-glass state across scene loads, and Start rebuilds the scene to match them. The animation
 * callbacks animBegin and animEnd chain the autoplay script through Invoke and make the broken
 * glass permanent. Leaving goes through onTriggerBack, which loads the Setting scene
 * asynchronously and activates it after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class G_SEALPlay : MonoBehaviour
{	
	/// <summary>
	/// Static, so the light status outlives this scene; when it is Off, Start darkens the seal
	/// again and plays SleepLoop.
	/// </summary>
	public static ELightStatus s_estatusLight = ELightStatus.On;
	
	// refer/store animator and material object for change main texture
	Animator	m_animatorSeal;
	Material[]  m_matSealBright;
	Texture2D[]	m_texSealDark;
	Material	m_matSwitch;
	
	int			iTab = 0; // number for tap screen
	string 		nameAnim; // store Animation name, for PlayAnimation()
    string[]    m_nameAnims;

	GameObject	m_goGlowing;
	GameObject 	m_goBallHide;
	public GameObject 	m_goBrokenGlass;
	/// <summary>
	/// Counts second taps handled outside autoplay; at 2 the glass breaks.
	/// </summary>
	int			m_iPlayed = 0;
	
	/// <summary>
	/// These statics persist across scene loads, so Start restores the broken glass and the glow
	/// from them.
	/// </summary>
	public static bool s_bBroken;
	static bool s_bGlowing;
	static float s_fGlowMin;
	float 		m_tmGlowingStart;
    AsyncOperation async;

	// Use this for initialization
	void Start () 
	{
		m_animatorSeal = GetComponent<Animator>();
		
		// load all material of Object tagged as 'BrightSeal' in the scene into one List
		funcCommon.loadDarkTexture(
			GameObject.FindGameObjectsWithTag("BrightSeal"),
			out m_matSealBright,
			out m_texSealDark
			);
		
		m_goBallHide = GameObject.Find("BG_bright_Ball");
		m_goGlowing = GameObject.Find("planeGlowing");
		m_goGlowing.SetActive(false);
		m_matSwitch = m_goGlowing.GetComponent<MeshRenderer>().material;

        if (s_bGlowing)
        {
            m_goGlowing.SetActive(true);
        }

        // Same teardown as animEnd after 'Unexpected': SetVis is removed so visibility stays
        // fixed, the ball is hidden and the broken glass is shown.
        if (s_bBroken)
        {
            Destroy(m_goBallHide.GetComponent<SetVis>());
            m_goBallHide.GetComponent<MeshRenderer>().enabled = false;
            m_goBrokenGlass = GameObject.Find("Seal_Glass_BrokenGlass");
            Destroy(m_goBrokenGlass.GetComponent<SetVis>());
            m_goBrokenGlass.GetComponent<MeshRenderer>().enabled = true;
        }
		
		// ELightStatus.ON and beginning state
		iTab = 0;
		// how many times played the animation by click 
		m_iPlayed = 0;
		
		if(s_estatusLight == ELightStatus.On)
		{
		}
		else
		{ 
			// close all the material and lights
			BrightToDark();
			
			playAnimation("SleepLoop");
		}
		
		// Glow begins 5 s after load, and only the first time and with the light on, since
		// startGlowing checks the static flag and the light.
		Invoke("startGlowing", 5f);

        if (J_MENU_Control.isautoplay)
        {
            AutoPlayAnimation();
        }
	}

    void FixedUpdate()
    {
        
    }
	
	//Animation done begin callback 
	//Invoke on Seal's Idle, for Desktop_SealFarming to play the anim 'AutoGetReady'
	void animBegin(string nameAnim)
	{
        // In autoplay, reaching Idle schedules the next scripted clip 2 s later, and GoToSleep
        // schedules leaving the scene 8.5 s later.
        if (J_MENU_Control.isautoplay)
        {
            if (nameAnim == "Idle")
            {
                Invoke("SealAutoPlay", 2.0f);
            }
            if (nameAnim == "GoToSleep")
            {
                Invoke("onTriggerBack", 8.5f);
            }
        }
        else
        { }
	}
	
	void Update () 
	{
        // For test purpose
        if (Input.GetKeyDown(KeyCode.A))
        {
            onTriggerLight();
            onTriggerBack();
        }
		// With a 2 s cycle and s_fGlowMin still 0, the first cycle ramps alpha from 0 to 1 (ft 1
		// gives fp 0.5, so alpha is 0.5). After that, s_fGlowMin is 0.5 and alpha is a triangle
		// wave: ft 2 gives 1, ft 2.5 gives 0.75, ft 3 gives 0.5 and ft 3.5 gives 0.75.
		if(s_estatusLight == ELightStatus.On && s_bGlowing)
		{
			Color color = m_matSwitch.GetColor("_TintColor");
			const float fCircle = 2f;
			float ft = Time.time - m_tmGlowingStart;
			float fr = ft / fCircle;
			float fp = fr - Mathf.Floor(fr);
			if(ft < fCircle)
				color.a = fp;
			else if(fp < 0.5f)
			{
				s_fGlowMin = 0.5f;
				color.a = 0.5f - fp;
			}
			else
				color.a = fp - 0.5f;
			
			color.a += s_fGlowMin;
			m_matSwitch.SetColor("_TintColor", color);
		}
		
		string sName = TouchContrl.SingleTouchCtrl().ColliderName();
		
		// A null name is skipped; otherwise the hit collider's name picks the handler.
		if(sName != null)
		{
			switch(sName)
			{
			case "goLight":
				onTriggerLight();
				break;
			case "goSealBody1":
			case "goSealBody2":
				onTriggerSeal();
				break;
			case "goBack":
				onTriggerBack();
				break;
			default:
				break;
			}
		}
	}

    

    List<string> AniNum;
    string[] AniName;

    void AutoPlayAnimation()
    {
        // Script for autoplay: SealAutoPlay walks it by playcount, and AniNum only supplies the
        // non-empty check.
        AniName = new string[] { "Tap1_Barks 0", "Tap2_Ball 0", "Tap3_Ubody 0", "GoToSleep" };
        AniNum = new List<string>(AniName);
    }
    int playcount;
    private void SealAutoPlay()
    {
        if (AniNum.Count > 0)
        {
            // Each call plays the next name and advances playcount; reaching GoToSleep also turns
            // the light off through onTriggerLight.
            playAnimation(AniName[playcount]);
            if (AniName[playcount] == "GoToSleep")
            {
                onTriggerLight();
            }
            playcount++;
        }
    }

	/// <summary>
	/// m_matSealBright and m_texSealDark are parallel by index, so a missing dark texture leaves
	/// that material bright. Disabling the goLight collider stops touches from hitting it.
	/// </summary>
	void BrightToDark()
	{
		// for each bright seal
        for (int i = 0; i < m_matSealBright.Length; i++)
        {
            // if global main dark seal is assigned
            if (m_texSealDark[i])
            {
                // replace bright mat with dark
                m_matSealBright[i].mainTexture = m_texSealDark[i];
            }
        }
		m_goGlowing.SetActive(false);
		GameObject.Find("goLight").collider.enabled = false;
	}
	    
	/// <summary>
	/// When the light is on, this darkens the seal, stops pending autoplay steps and plays
	/// GoToSleep. When it is off, it plays Idle but leaves the status Off.
	/// </summary>
	void onTriggerLight()
	{
		if(s_estatusLight == ELightStatus.On)
		{
			BrightToDark();
			s_estatusLight = ELightStatus.Off; // switch light on -> off
                                               //autoplay
            CancelAutoFunction();   
			nameAnim = "GoToSleep";
		}
		else if(s_estatusLight == ELightStatus.Off)
		{
			// on
			nameAnim = "Idle";
		}

		playAnimation(nameAnim);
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
        if (J_MENU_Control.isautoplay && IsInvoking("SealAutoPlay"))
		{
			CancelInvoke("SealAutoPlay");
		}
	}
	
	/// <summary>
	/// With the light on, outside autoplay and not broken, taps play Barks, Ball, Ubody, then Barks
	/// again. The second Ball tap makes m_iPlayed 2 and plays 'Unexpected' instead, enabling SetVis
	/// on the glass.
	/// </summary>
	void onTriggerSeal()
	{
		nameAnim = string.Empty;
		
		if(s_estatusLight == ELightStatus.On)
		{
			iTab++;
			switch(iTab)
			{
			case 1:
				nameAnim = "Tap1_Barks";
                CancelAutoFunction();
				break;
			case 2:

                if (J_MENU_Control.isautoplay)
                {
                    nameAnim = "Tap2_Ball";
                    CancelAutoFunction();
                }
                else
                {
                    m_iPlayed++;
                    if (m_iPlayed >= 2)
                    {
                        // Once the glass is broken, this tap jumps to Ubody and sets iTab to 3 so
                        // the cycle resets at once. If it is broken but m_iPlayed is below 2, no
                        // name is set and nothing plays.
                        if (s_bBroken)
                        {
                            nameAnim = "Tap3_Ubody";
                            iTab = 3;
                        }
                        else
                        {
                            nameAnim = "Unexpected";
                            m_goBrokenGlass = GameObject.Find("Seal_Glass_BrokenGlass");
                            m_goBrokenGlass.GetComponent<SetVis>().enabled = true;
                        }
                    }
                    else
                    {
                        if (!s_bBroken)
                        {
                            nameAnim = "Tap2_Ball";
                        }
                    }
                }
				break;
			case 3:
				nameAnim = "Tap3_Ubody";
                CancelAutoFunction();
				break;
			default:
				break;
			}
			if(iTab == 3)
			{
				iTab = 0;
			}
		}
		else if(s_estatusLight == ELightStatus.Off)
		{ 
			// With the light off, every tap plays the foot slap and iTab is left unchanged.
			nameAnim = "Tap4_FootSlap";
		}
		playAnimation(nameAnim);
	}
	
	void startGlowing()
	{
		// s_bGlowing is static, so the glow starts once per run, and not at all if the light is
		// off when this fires.
		if(!s_bGlowing && s_estatusLight == ELightStatus.On)
		{
			m_goGlowing.SetActive(true);
			s_bGlowing = true;
			m_tmGlowingStart = Time.time;
		}
	}
	
	void onTriggerBack()
	{
		// Already leaving: a second load would queue behind the held one and stall.
		if(async != null) return;
		GameObject.Find("DarkObj").SendMessage("TurnDark");
        async = Application.LoadLevelAsync("Setting");
        // Holding activation keeps this scene running until LoadSetting flips the flag 2.1 s
        // later.
        async.allowSceneActivation = false;
        Invoke("LoadSetting", 2.1f);
		if(J_MENU_Control.isautoplay)
		{
			GameObject.Find("goPlaceHome").SendMessage("CloseSTopBtnAsyn");
		}
        I_Intro_SceneSelection.IsSetting = true;
	}

    void LoadSetting()
    {
        async.allowSceneActivation = true;
    }
	
	//Animation end callback to change status
	void animEnd(string nameAnim)
	{
		// if last Animation name is 'Unexpected'
		if(nameAnim == "Unexpected")
		{
			// Persisting the break lets Start restore it on later loads. Removing SetVis keeps the
			// renderers in the states set here.
			s_bBroken = true;
			Destroy(m_goBallHide.GetComponent<SetVis>());
			m_goBallHide.GetComponent<MeshRenderer>().enabled = false;
			m_goBrokenGlass = GameObject.Find("Seal_Glass_BrokenGlass");
			Destroy(m_goBrokenGlass.GetComponent<SetVis>());
			m_goBrokenGlass.GetComponent<MeshRenderer>().enabled = true;
		}
	}
	
	void onGoodNight()
	{
		// Plays GoToSleep without changing the light status or textures.
		playAnimation ("GoToSleep");
	}
	
	void playAnimation (string nameAnim)
	{
		// Empty names, left by onTriggerSeal branches that choose no clip, are ignored.
		if(nameAnim != string.Empty)
		{
			m_animatorSeal.Play(nameAnim);
		}
	}
}

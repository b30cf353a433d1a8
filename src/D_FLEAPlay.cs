/*
 * Drives the flea scene: touches on three fleas, the light switch and a back button are dispatched
 * from Update, each flea stepping through its own three-tap cycle while the light is on. Turning
 * the light off swaps bright textures for dark ones and plays GoToSleep; in the dark, taps during
 * SleepLoop play sleep reactions. animBegin chains autoplay steps and counts sleep loops toward an
 * Unexpected animation. Light status, glow flag and the sleep counter are static, so they carry
 * over when the scene is reloaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class D_FLEAPlay : MonoBehaviour {


	private Animator m_animFlea;
	private int m_iTabFlea1;
	private int m_iTabFlea2;
	private int m_iTabFlea3;
	/// <summary>
	/// Each flag is set when its flea reaches its third tap; once all three are set they are
	/// cleared together.
	/// </summary>
	private bool bTap3Flea1;
	private bool bTap3Flea2;
	private bool bTap3Flea3;

	private GameObject m_goBubble1;
	private GameObject m_goBubble2;
	private GameObject m_goBubble3;
	/// <summary>
	/// Counts F01_Tap2 plays so every third one shows bubble set 3.
	/// </summary>
	private int m_iPlayBubble;

	private Material[] m_matFleaBright;
	private Texture2D[] m_texDark;
	private AsyncOperation async;
	private Material m_matGlowing;

	private static bool s_bGlowing = false;
	private static float s_fGlowMin = 0f;
	public static ELightStatus s_estatusLight = ELightStatus.On;
	// Use this for initialization
	void Start () {
		m_animFlea = GetComponent<Animator>();

		m_matGlowing = GameObject.Find ("goGlowing").GetComponent<Renderer> ().material;

		// member
		m_iTabFlea1 = 0;
		m_iTabFlea2 = 0;
		m_iTabFlea3 = 0;
		m_iPlayBubble = 0;
		bTap3Flea1 = false;
		bTap3Flea2 = false;
		bTap3Flea3 = false;

		m_goBubble1 = GameObject.Find ("Flea1_bright_Bubbles1p");
		m_goBubble2 = GameObject.Find ("Flea1_bright_Bubbles2p");
		m_goBubble3 = GameObject.Find ("Flea1_bright_Bubbles3p");

		// prepare dark texture
		GameObject[] objBrights = GameObject.FindGameObjectsWithTag ("BrightFlea");
		funcCommon.loadDarkTexture (objBrights, out m_matFleaBright, out m_texDark);

		// check light and animation
		if(s_estatusLight == ELightStatus.Off){
			turnoffLight();
			playAnimation("SleepLoop");
		}

		Invoke("startGlowing", 5f);
		if (J_MENU_Control.isautoplay)
		{
			AutoPlayAnimation();
		}
	}

	void animBegin(string nameAnim){
		if(J_MENU_Control.isautoplay)
		{
			if (nameAnim == "Idle"){
				// Autoplay chain: each Idle start schedules the next scripted step 2 seconds
				// later.
				Invoke ("FleaAutoPlay", 2f);
			}

			if (nameAnim == "GoToSleep"){	
				// In autoplay the scene leaves for the setting scene 16 seconds after GoToSleep
				// starts.
				Invoke ("onTriggerBack", 16f);
			}
		}
		else if(!J_MENU_Control.isautoplay)
		{
			if (nameAnim == "SleepLoop") {
				s_iPlayed++;
				// The count is shared by sleep-loop starts and dark taps. Example: 7 loops plus 3
				// taps makes 10, and the next SleepLoop start makes 11, which plays Unexpected and
				// resets to 0.
				if (s_iPlayed >= 10) {
					playAnimation ("Unexpected");
					s_iPlayed = 0;
				}
			}
		}
	}

	/// <summary>
	/// Static, so the count carries over scene reloads.
	/// </summary>
	static int s_iPlayed = 0;
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){onTriggerLight(); onTriggerBack();}
		if (s_estatusLight == ELightStatus.On) {
			if (s_bGlowing) {
				Color v4NowColor = m_matGlowing.GetColor ("_TintColor");
				float deltaTime = 2f;
				float now = Time.time;
				// Same 2-second pulse as the elephant scene: alpha rises 0→1 for 2 seconds, then
				// swings between 0.5 and 1. At nowDelta 3.5, modTime is 0.75 and alpha is
				// 0.75−0.5+0.5 = 0.75.
				float nowDelta = now - m_tmGlowingStart;
				float normalTime = nowDelta / deltaTime;
				float modTime = normalTime - Mathf.Floor (normalTime);
				if (nowDelta < deltaTime) {
					v4NowColor.a = modTime;
				} else {
					if (modTime < 0.5f) {
						s_fGlowMin = 0.5f;
						v4NowColor.a = 0.5f - modTime;
					} else {
						v4NowColor.a = modTime - 0.5f;
					}
				}
				v4NowColor.a = v4NowColor.a + s_fGlowMin;
				m_matGlowing.SetColor ("_TintColor", v4NowColor);
			}
		}
	
		// Touch control
		string nameCollid = TouchContrl.SingleTouchCtrl ().ColliderName ();
		switch (nameCollid) {
		case "goLight":
			onTriggerLight ();
			break;
		case "goFlea1":
			onTriggerFlea1 ();
			break;
		case "goFlea2":
			onTriggerFlea2 ();
			break;
		case "goFlea3":
			onTriggerFlea3 ();
			break;
		case "goBack":
			onTriggerBack ();
			break;
		}
	}
	List<string> AniNum;
	string[] AniName;
	int playcount;

	void AutoPlayAnimation(){
			AniName = new string[]{"F01_Tap1 0", "F02_Tap1 0", "F03_Tap1 0", "F02_Tap2 0", "F01_Tap2 0", 
								"F03_Tap2 0", "F01_Tap3 0", "F03_Tap3 0", "F02_Tap3 0", "GoToSleep"};
			AniNum = new List<string>(AniName);
		}

	/// <summary>
	/// Plays AniName[playcount] and advances; each call is triggered by an Idle start, so steps run
	/// one per return to Idle.
	/// </summary>
	void FleaAutoPlay(){

		if (AniNum.Count > 0) {
			playAnimation (AniName[playcount]);

			if(AniName[playcount]=="F01_Tap2 0"){
				// Runs after playAnimation, whose bubble hiding applies because "F01_Tap2 0" is
				// not "F01_Tap2".
				m_goBubble1.SetActive (true);
			}

			if(AniName[playcount]=="GoToSleep"){
				onTriggerLight ();
			}
		
			playcount++;
		}
	}
	
	/// <summary>
	/// Only acts while the light is on; with it off, tapping the switch does nothing.
	/// </summary>
	private void onTriggerLight(){
		if (s_estatusLight == ELightStatus.On) {
			turnoffLight ();
			playAnimation("GoToSleep");
			s_estatusLight = ELightStatus.Off;

		CancelAutoFunction ();
		}
	}

	void CancelOnTriggerBack ()
	{
		if (IsInvoking ("onTriggerBack")) {
			CancelInvoke ("onTriggerBack");		
		}
	}

	void CancelAutoFunction ()
	{
		if (J_MENU_Control.isautoplay && IsInvoking("FleaAutoPlay"))
		{
			CancelInvoke ("FleaAutoPlay");
		}
	}

	private void onTriggerFlea1(){
		string nameDo = string.Empty;
		if (s_estatusLight == ELightStatus.On) {
			m_iTabFlea1++;
			switch (m_iTabFlea1) {
			case 1:
				nameDo = "F01_Tap1";
				CancelAutoFunction ();
				break;
			case 2:
				nameDo = "F01_Tap2";
				CancelAutoFunction ();
				// Every third F01_Tap2 shows bubble set 3; otherwise set 1 or 2 is chosen by
				// whether the frame count is even.
				m_iPlayBubble++;
				if (m_iPlayBubble >= 3) {
					m_goBubble1.SetActive (false);
					m_goBubble2.SetActive (false);
					m_goBubble3.SetActive (true);
					m_iPlayBubble = 0;
				} else {
					m_goBubble3.SetActive (false);
					if (Time.frameCount % 2 == 0) {		
						m_goBubble1.SetActive (true);
						m_goBubble2.SetActive (false);
					} else {
						m_goBubble1.SetActive (false);
						m_goBubble2.SetActive (true);
					}			
				}
				break;
			case 3:
				nameDo = "F01_Tap3";
				CancelAutoFunction ();
				m_iTabFlea1 = 0;				
				bTap3Flea1 = true;
				if(bTap3Flea1 && bTap3Flea2 && bTap3Flea3)
				{
					bTap3Flea1 = bTap3Flea2 = bTap3Flea3 = false;
				}
				break;
			default :
				break;
			}
		} else {
			// In the dark a tap only reacts while SleepLoop is current on layer 0, and it also
			// counts toward Unexpected.
			if (m_animFlea.GetCurrentAnimatorStateInfo (0).IsName ("SleepLoop")) {
				nameDo = "SleepF01_Tap";
				s_iPlayed++;
			}

		}

		if (nameDo != string.Empty) {
			playAnimation (nameDo);
		}
	}


	private void onTriggerFlea2(){
		string nameDo = string.Empty;
		if (s_estatusLight == ELightStatus.On) {
			m_iTabFlea2++;
			switch (m_iTabFlea2) {
			case 1:
				nameDo = "F02_Tap1";
				CancelAutoFunction ();
				break;
			case 2:
				nameDo = "F02_Tap2";
				CancelAutoFunction ();
				break;
			case 3:
				nameDo = "F02_Tap3";
				CancelAutoFunction ();
				m_iTabFlea2 = 0;
				bTap3Flea2 = true;
				if(bTap3Flea1 && bTap3Flea2 && bTap3Flea3)
				{
					bTap3Flea1 = bTap3Flea2 = bTap3Flea3 = false;
				}
				break;
			default :
				break;
			}}
		else {
			if (m_animFlea.GetCurrentAnimatorStateInfo (0).IsName ("SleepLoop")) {
				nameDo = "SleepF02_Tap";
				s_iPlayed++;
			}
		}

		if (nameDo != string.Empty) {
			playAnimation (nameDo);
		}
	}

	private void onTriggerFlea3(){
		string nameDo = string.Empty;
		if (s_estatusLight == ELightStatus.On) {
			m_iTabFlea3++;
			switch (m_iTabFlea3) {
			case 1:
				nameDo = "F03_Tap1";
				CancelAutoFunction ();
				break;
			case 2:
				nameDo = "F03_Tap2";
				CancelAutoFunction ();
				break;
			case 3:
				nameDo = "F03_Tap3";
				CancelAutoFunction ();
				m_iTabFlea3 = 0;
				bTap3Flea3 = true;			
				if(bTap3Flea1 && bTap3Flea2 && bTap3Flea3)
				{
					bTap3Flea1 = bTap3Flea2 = bTap3Flea3 = false;
				}
				break;
			default :
				break;
			}
		} else {
				if (m_animFlea.GetCurrentAnimatorStateInfo (0).IsName ("SleepLoop")) {
					nameDo = "SleepF03_Tap";
					s_iPlayed++;
				}
		}

		if (nameDo != string.Empty) {
			playAnimation (nameDo);
		}
	}

	private void onTriggerBack(){
		// Already leaving: a second load would queue behind the held one and stall.
		if(async != null) return;
		GameObject.Find("DarkObj").SendMessage("TurnDark");
		async = Application.LoadLevelAsync("Setting");
		async.allowSceneActivation = false;
		// The setting scene is held back from activating until LoadSetting runs 2.1 seconds later,
		// after TurnDark has started.
		Invoke("LoadSetting",2.1f);
		if (J_MENU_Control.isautoplay) {
			GameObject.Find ("goPlaceHome").SendMessage ("CloseSTopBtnAsyn");
		}
		// Sets the static IsSetting flag on I_Intro_SceneSelection as the scene is left.
		I_Intro_SceneSelection.IsSetting = true;
	}

	void LoadSetting(){
		async.allowSceneActivation = true;
	}

	private void turnoffLight(){
		for(int i=0; i<m_matFleaBright.Length; i++){
			// Material i gets dark texture i; loadDarkTexture fills both arrays in matching order.
			m_matFleaBright[i].mainTexture = m_texDark[i];
		}

		// stop light glowing
		Color v4NowColor = m_matGlowing.GetColor ("_TintColor");
		v4NowColor.a = 0f;
		m_matGlowing.SetColor ("_TintColor", v4NowColor);
	}

	float m_tmGlowingStart;
	/// <summary>
	/// Unlike the elephant scene, this only sets the flag and start time; the glowing object is not
	/// activated here.
	/// </summary>
	void startGlowing(){
		if (s_bGlowing) {
			return;
		}
		s_bGlowing = true;
		m_tmGlowingStart = Time.time;
	}

	void playAnimation(string nameAnim){
		// Any other animation hides all three bubble sets, so bubbles only stay visible through
		// F01_Tap2.
		if (nameAnim != "F01_Tap2") {
			m_goBubble1.SetActive (false);
			m_goBubble2.SetActive (false);
			m_goBubble3.SetActive (false);
		}
		m_animFlea.Play (nameAnim);
	}
}

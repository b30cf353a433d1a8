/*
 * Drives the elephant scene: touch input, a keyboard shortcut and an optional autoplay sequence
 * all end in calls to playAnimation, which plays the same state on the elephant and confetti
 * animators. animBegin reacts to each state as it starts, counting sleep loops to bring in the
 * mosquito and chaining autoplay steps. A light switch swaps bright textures for dark ones and
 * puts the elephant to sleep, while Update pulses the switch's glow until then. The light status
 * and glow flag are static, so they carry over when the scene is loaded again.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_ELEPHANTPlay : MonoBehaviour {

	private Animator m_animatorElephant;
	private Animator m_animConfetti;
	private Animator m_animConfettiBg;
	private GameObject m_goMosquitoLive;
	private GameObject m_goMosquitoDead;

	private GameObject m_goGlowing;
	private Material m_matSwitch;
	/// <summary>
	/// Static, so it survives scene reloads: glowing starts once per run, and later loads show the
	/// glow plane straight away in Start.
	/// </summary>
	private static bool s_bGlowing = false;
	private static float s_fGlowMin = 0f;
	/// <summary>
	/// Once set to Off nothing in this class sets it back to On, so every later load of the scene
	/// starts asleep.
	/// </summary>
	public static ELightStatus s_estatusLight = ELightStatus.On;

	private GameObject[] m_goConfettiGroup;
	/// <summary>
	/// The original _Color of each confetti group, captured in Start before any recolouring; it is
	/// the palette the random recolouring draws from.
	/// </summary>
	private Color[] m_colMatConfetti;

	private GameObject m_goBrightConfetti;
	/// <summary>
	/// Cached position of ConfettiCover; only z is changed when tap2_balance or tap3_confetti
	/// starts.
	/// </summary>
	private Vector3 m_vec3BC;
	private Material[] m_matBrightElephant;
	private Texture2D[] m_texDarkElephant;

	private string[] m_nameAnims = {"tap1", "tap2_balance", "tap3_confetti", "startMosquito", "endMosquito",
		"startSleep", "sleepLoop", "tap4"};

	private int iTab;
	private string[] nameLang = {"tw", "hk", "cn", "en"};
	private AsyncOperation async;
	private string nameAnim;

	void Start () {
		iTab = 0;
		// m_iPlayed is an instance field, so the sleep-loop count restarts on every load.
		m_iPlayed = 0;

		m_animatorElephant = GetComponent<Animator> ();
		m_animConfetti = GameObject.Find("Elephant_Confetti_export").GetComponent<Animator>();
		m_goMosquitoLive = GameObject.Find ("mosquito_alive");
		m_goMosquitoDead = GameObject.Find ("mosquito_dead");
		m_goMosquitoDead.SetActive (false);

		m_goGlowing = GameObject.Find ("planeGlowing");
		m_matSwitch = m_goGlowing.GetComponent<MeshRenderer>().material;
		m_goBrightConfetti = GameObject.Find ("ConfettiCover");
		m_vec3BC = m_goBrightConfetti.transform.position;
		if (!s_bGlowing) {
			m_goGlowing.SetActive (false);
		}

		// Indices 0–14 are five groups of three that daytime confetti recolours; 15–17 are the
		// extra groups recoloured only for tap4 in the dark.
		m_goConfettiGroup = new GameObject[18];
		m_goConfettiGroup[0] = GameObject.Find ("Confetti_P1_ctr/confettiA_ctr");
		m_goConfettiGroup[1] = GameObject.Find ("Confetti_P1_ctr/confettiB_ctr");
		m_goConfettiGroup[2] = GameObject.Find ("Confetti_P1_ctr/confettiC_ctr");

	
		m_goConfettiGroup[3] = GameObject.Find ("Confetti_P2_ctr/confettiA_ctr 1");
		m_goConfettiGroup[4] = GameObject.Find ("Confetti_P2_ctr/confettiB_ctr 1");
		m_goConfettiGroup[5] = GameObject.Find ("Confetti_P2_ctr/confettiC_ctr 1");

		m_goConfettiGroup[6] = GameObject.Find ("Confetti_P3_ctr/confettiA_ctr 2");
		m_goConfettiGroup[7] = GameObject.Find ("Confetti_P3_ctr/confettiB_ctr 2");
		m_goConfettiGroup[8] = GameObject.Find ("Confetti_P3_ctr/confettiC_ctr 2");

		m_goConfettiGroup[9] = GameObject.Find ("Confetti_P4_ctr/confettiA_ctr 3");
		m_goConfettiGroup[10] = GameObject.Find ("Confetti_P4_ctr/confettiB_ctr 3");
		m_goConfettiGroup[11] = GameObject.Find ("Confetti_P4_ctr/confettiC_ctr 3");

		m_goConfettiGroup[12] = GameObject.Find ("Confetti_P5_ctr/confettiA_ctr 4");
		m_goConfettiGroup[13] = GameObject.Find ("Confetti_P5_ctr/confettiB_ctr 4");
		m_goConfettiGroup[14] = GameObject.Find ("Confetti_P5_ctr/confettiC_ctr 4");

		m_goConfettiGroup[15] = GameObject.Find ("Extra_CTR/confettiA_ctr");
		m_goConfettiGroup[16] = GameObject.Find ("Extra_CTR/confettiB_ctr");
		m_goConfettiGroup[17] = GameObject.Find ("Extra_CTR/confettiC_ctr");

		m_colMatConfetti = new Color[m_goConfettiGroup.Length];
		for(int i=0; i<m_goConfettiGroup.Length; i++){
			Material mat = m_goConfettiGroup [i].GetComponentInChildren<MeshRenderer> ().material;
			m_colMatConfetti [i] = mat.GetColor ("_Color");
		}
		GameObject[] objBrights = GameObject.FindGameObjectsWithTag ("BrightElephant");
		// The two out arrays are paired by index; turnoffLight gives material i the dark texture
		// i.
		funcCommon.loadDarkTexture (objBrights, out m_matBrightElephant, out m_texDarkElephant);

		// Coming back with the light already off skips the awake states and resumes the sleep loop
		// at once.
		if (s_estatusLight == ELightStatus.Off) {
			turnoffLight ();
			playAnimation ("sleepLoop");
		}

		// The first glow starts 5 seconds after load; startGlowing ignores later calls once the
		// static flag is set.
		Invoke("startGlowing", 5f);
		if (J_MENU_Control.isautoplay)
		{
			AutoPlayAnimation ();
		}     
	}

	void animBegin(string nameAnim){
		if(J_MENU_Control.isautoplay)
		{
			if (nameAnim == "idle"){
				// Autoplay chain: each time idle starts, the next scripted step runs 2 seconds
				// later.
				Invoke ("ElephantAutoPlay", 2f);
			}

			if (nameAnim == "sleepLoop"){	
				// In autoplay, reaching the sleep loop ends the scene 3 seconds later by going
				// back to the setting scene.
				Invoke ("onTriggerBack", 3f);
			}
		}

		if (nameAnim == "idle") {
			return;
		} else if (nameAnim == "tap1") {
		} else if (nameAnim == "tap2_balance") {
			m_vec3BC.z = -1.93f;
			m_goBrightConfetti.transform.localPosition = m_vec3BC;
		} else if (nameAnim == "tap3_confetti") {
			m_vec3BC.z = -1f;
			m_goBrightConfetti.transform.localPosition = m_vec3BC;
		} else if (nameAnim == "startSleep") {
		} else if (nameAnim == "sleepLoop") {
			// Every third sleep-loop start brings in the mosquito: counts 1, 2, then 3 plays
			// startMosquito and resets to 0.
			m_iPlayed++;
			if (m_iPlayed >= 3) {
				playAnimation ("startMosquito");
				m_iPlayed = 0;
			}

		} else if (nameAnim == "startMosquito") {
			// The live mosquito's parent is shown here and hidden again when endMosquito starts.
			m_goMosquitoLive.transform.parent.gameObject.SetActive (true);
		} else if (nameAnim == "endMosquito") {
			m_goMosquitoLive.transform.parent.gameObject.SetActive (false);
		}
	}

	int m_iPlayed = 0;
	void Update () {
		// Keyboard shortcut: A turns the light off and leaves for the setting scene in one press.
		if(Input.GetKeyDown(KeyCode.A)){ onTriggerLight(); onTriggerBack();}
		// light: Tween TintColor's alpha value
		if(s_estatusLight == ELightStatus.On){
			if (s_bGlowing) {
				Color v4NowColor = m_matSwitch.GetColor ("_TintColor");
				float deltaTime = 2f;
				float now = Time.time;
				float nowDelta = now - m_tmGlowingStart;
				float normalTime = nowDelta / deltaTime;
				// Glow cycle of 2 seconds: for the first 2 seconds alpha rises 0→1; after that
				// s_fGlowMin is 0.5 and alpha swings between 0.5 and 1. At nowDelta 2.5,
				// normalTime is 1.25, modTime 0.25, alpha 0.5−0.25+0.5 = 0.75.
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
				m_matSwitch.SetColor ("_TintColor", v4NowColor);
			}
		}
			
	
		// Touch control
		string nameCollid = TouchContrl.SingleTouchCtrl ().ColliderName ();
		switch (nameCollid) {
		case "goLight":
			{
				onTriggerLight ();
				// The switch collider is disabled after the first tap, so the light can only be
				// turned off once per load.
				GameObject.Find (nameCollid).GetComponent<Collider> ().enabled = false;
			}
			break;
		case "goElephant":
			{
				onTriggerElephant ();
			}
			break;
		case "goBack":
			{
				onTriggerBack ();
			}
			break;
		case "mosquito_alive":
			{
				onTriggerMosquito ();
			}
			break;
		case "goConfetti":
			{
				onTriggerConfetti ();
			}
			break;
		default:
			break;
		}
	}
	List<string> AniNum;
	string[] AniName;
	int playcount;
	/// <summary>
	/// Scripted autoplay order; ElephantAutoPlay steps through AniName by playcount, one entry per
	/// idle start.
	/// </summary>
	void AutoPlayAnimation(){
			AniName = new string[]{"tap1 0", "tap2_balance 0", "tap3_confetti 0", "startSleep"};
			AniNum = new List<string>(AniName);
	}
	void ElephantAutoPlay () {
		if (AniNum.Count > 0) {
			playAnimation (AniName[playcount]);

			// The last step also turns the light off, which replays startSleep and cancels any
			// pending autoplay step.
			if(AniName[playcount]=="startSleep"){
				onTriggerLight ();
			}

			if (AniName [playcount] == "tap3_confetti 0") {
				for (int i = 0; i < 15; i++) {
					MeshRenderer[] renderers = m_goConfettiGroup [i].GetComponentsInChildren<MeshRenderer> ();
					// The int overload of Random.Range excludes its upper bound, so this picks
					// index 1–17; colour 0 is never chosen.
					int iColor = Random.Range (1, m_colMatConfetti.Length);
					foreach (MeshRenderer renderer in renderers) {
						renderer.material.SetColor ("_Color", m_colMatConfetti [iColor]);
					}
				}
			}

			playcount++;
		}
	}

	private void turnoffLight(){
		// Bright materials get the dark textures cached in Start; alpha 0 then hides the switch
		// glow, and Update stops pulsing it while the light is Off.
		for(int i=0; i<m_matBrightElephant.Length; i++){
			m_matBrightElephant[i].mainTexture = m_texDarkElephant[i];
		}

		// stop light glowing
		Color v4NowColor = m_matSwitch.GetColor ("_TintColor");
		v4NowColor.a = 0f;
		m_matSwitch.SetColor ("_TintColor", v4NowColor);
	}

	private void onTriggerLight(){
		if (s_estatusLight == ELightStatus.On) {
			turnoffLight ();
			GameObject.Find ("goLight").collider.enabled = false;
			nameAnim =  "startSleep";
			s_estatusLight = ELightStatus.Off;
		// Stops any autoplay step waiting on Invoke, so it cannot run after the elephant has gone
		// to sleep.
		CancelAutoFunction ();
		} else if (s_estatusLight == ELightStatus.Off) {
			nameAnim = string.Empty;
		}	

		if (nameAnim != string.Empty) {
			playAnimation (nameAnim);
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
			if (J_MENU_Control.isautoplay && IsInvoking("ElephantAutoPlay"))
			{
					CancelInvoke ("ElephantAutoPlay");
			}
	}

	/// <summary>
	/// While the light is on, taps cycle tap1 → tap2_balance → tap3_confetti and back. In the dark,
	/// outside autoplay, a tap plays tap4 only while the sleepLoop state is current, so taps during
	/// startSleep are ignored.
	/// </summary>
	void onTriggerElephant(){	

		nameAnim = string.Empty;

		if (s_estatusLight == ELightStatus.On) {
			iTab++;
			switch (iTab) {
			case 1:
				nameAnim = "tap1";
						CancelAutoFunction ();
				break;
			case 2:
				nameAnim = "tap2_balance";
						CancelAutoFunction ();
				break;
			case 3:
				{
					for(int i=0; i<15; i++){
						MeshRenderer[] renderers = m_goConfettiGroup[i].GetComponentsInChildren<MeshRenderer>();
						int iColor = Random.Range (1, m_colMatConfetti.Length);
						foreach(MeshRenderer renderer in renderers){
							renderer.material.SetColor ("_Color", m_colMatConfetti [iColor]);
						}
					}
					nameAnim = "tap3_confetti";
							CancelAutoFunction ();
				}
				break;
			default:
				break;
			}

			// Reset after the third tap so the fourth tap plays tap1 again.
			if (iTab == 3) {
				iTab = 0;
			}
		} else if (s_estatusLight == ELightStatus.Off && !J_MENU_Control.isautoplay) {
			if(m_animatorElephant.GetCurrentAnimatorStateInfo(0).IsName ("sleepLoop")){
				nameAnim = "tap4";
				for(int i=15; i<18; i++){
					MeshRenderer[] renderers = m_goConfettiGroup[i].GetComponentsInChildren<MeshRenderer>();
					int iColor = Random.Range (1, m_colMatConfetti.Length);
					foreach(MeshRenderer renderer in renderers){
						renderer.material.SetColor ("_Color", m_colMatConfetti [iColor]);
					}
				}
			}
		}			

		if (nameAnim != string.Empty) {
			playAnimation (nameAnim);
		}
	}

	float m_tmGlowingStart;
	/// <summary>
	/// If the glow was already started on an earlier load, this returns early and m_tmGlowingStart
	/// stays 0, so Update's nowDelta is the full Time.time and the fade-in branch is skipped.
	/// </summary>
	private void startGlowing(){
		if (s_bGlowing) {
			return;
		}
		m_goGlowing.SetActive (true);
		s_bGlowing = true;
		m_tmGlowingStart = Time.time;
	}

	/// <summary>
	/// Replays the confetti animation with new colours without moving the tap cycle in iTab.
	/// </summary>
	void onTriggerConfetti(){
		if (s_estatusLight == ELightStatus.On) {
			for(int i=0; i<15; i++){
				MeshRenderer[] renderers = m_goConfettiGroup[i].GetComponentsInChildren<MeshRenderer>();
				int iColor = Random.Range(1, m_colMatConfetti.Length);
				foreach(MeshRenderer renderer in renderers){
					renderer.material.SetColor ("_Color", m_colMatConfetti[iColor]);
				}
			}
			playAnimation ("tap3_confetti");
		}
	}

	void onTriggerBack(){
		// Already leaving: a second load would queue behind the held one and stall.
		if(async != null) return;
		GameObject.Find("DarkObj").SendMessage("TurnDark");
		async = Application.LoadLevelAsync("Setting");
		// The setting scene loads in the background but is held back from activating until
		// LoadSetting runs 2.1 seconds later, giving TurnDark time to darken the screen.
		async.allowSceneActivation = false;
		Invoke("LoadSetting",2.1f);
		if (J_MENU_Control.isautoplay) {
			// Autoplay only: tells goPlaceHome to run CloseSTopBtnAsyn before leaving.
			GameObject.Find ("goPlaceHome").SendMessage ("CloseSTopBtnAsyn");
		}
		I_Intro_SceneSelection.IsSetting = true;
	}


	void LoadSetting(){
		// Relies on async having been set by onTriggerBack, its only scheduler.
		async.allowSceneActivation = true;
	}

	void animEnd(string nameAnim){
		if (nameAnim == "endMosquito") {
			// The dead mosquito shown on tap is hidden once endMosquito finishes.
			m_goMosquitoDead.SetActive (false);
		}
	}

	void animEvent(string nameEvent){
		if (nameEvent == "ConfettiDrop") {
		}
	}

	void onTriggerMosquito(){
		// The dead mosquito is placed where the live one is before it is shown, then endMosquito
		// hides the live one's parent as it starts.
		m_goMosquitoDead.transform.position = m_goMosquitoLive.transform.position;
		m_goMosquitoDead.SetActive (true);

		playAnimation ("endMosquito");
	}

	void playAnimation(string nameAnim){		
		// Both animators get the same state name, so their controllers stay in step.
		m_animatorElephant.Play (nameAnim);
		m_animConfetti.Play(nameAnim);
	}
}

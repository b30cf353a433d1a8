/*
 * Runs the lion scene. Taps, routed by collider name, play lion animations that a tail background
 * animator echoes, and the light switch puts the lion to sleep by swapping bright textures for
 * dark ones. Light state and glow flags are static, so they survive a scene reload. In autoplay
 * mode, each start of the Idle animation schedules the next entry of a fixed list, and the sleep
 * animation starts the exit to the Setting scene.
 */
using UnityEngine;

public class E_LIONPLay : MonoBehaviour {

	/// <summary>
	/// Static, so a reload with the light off opens straight into sleep.
	/// </summary>
	public static ELightStatus s_estatusLight = ELightStatus.On;

	Animator m_animLion;
	Animator m_animTailBG;

	int m_iTab;
	Material[] m_matLionBright;
	Texture2D[] m_texDark;
	GameObject[] m_goWagonLightStar;

	Material m_matGlowing;
	/// <summary>
	/// Static too: once it is set, startGlowing returns early in later instances and leaves
	/// m_tmGlowingStart at 0.
	/// </summary>
	static bool s_bGlowing = false;
	static float s_fGlowMin = 0.0f;
	float m_tmGlowingStart;

	string nameAnim;
	AsyncOperation async;

	//自动播放
	string[] AniName; //保存动画名称及次数
	System.Collections.Generic.List<string> AniNum = new System.Collections.Generic.List<string>();
	int playcount = 0;  //播放累计次数

	// Use this for initialization
	void Start () {
		m_animLion = GetComponent<Animator>();
		m_animTailBG = GameObject.Find ("Lion_tailBG01").GetComponent<Animator>();
		m_matGlowing = GameObject.Find ("goGlowing").GetComponent<Renderer>().material;
		m_goWagonLightStar = GameObject.FindGameObjectsWithTag ("WagonLightStar");
		GameObject[] goLightObj = GameObject.FindGameObjectsWithTag ("BrightLion");
		funcCommon.loadDarkTexture(goLightObj, out m_matLionBright, out m_texDark);

		if (s_estatusLight == ELightStatus.Off){
			turnoffLight();
			playAnimation("sleep");
		}

		Invoke ("startGlowing", 5f);

		if (J_MENU_Control.isautoplay)	{
			AutoPlayAnimation();   //自动播放
		}
	}

	void animBegin(string nameAnim) {
		if(J_MENU_Control.isautoplay){
			if(nameAnim == "Idle"){		//----待机动画播放一次后调用自动播放
				Invoke ("LionAutoPlay", 2f);
			}
			if (nameAnim == "sleep")    //睡觉动画开始播放后延迟3s开始执行回调函数，关闭场景
			{
				Invoke ("onTriggerBack", 3f);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){
			onTriggerLight();
			onTriggerBack();
		}
		// Alpha rises from 0 to 1 over the first two seconds, then swings between 1 and 0.5 every
		// two seconds once the floor is 0.5. For example, tmNow 2.5 gives fPart 0.25 and alpha
		// 0.25 + 0.5 = 0.75, and tmNow 3 gives 0 + 0.5 = 0.5.
		if(s_estatusLight == ELightStatus.On && s_bGlowing){
			Color tintColor = m_matGlowing.GetColor("_TintColor");
			float tmInterval = 2f;
			float tmNow = Time.time - m_tmGlowingStart;
			float fTime = tmNow / tmInterval;
			float fPart = fTime - Mathf.Floor (fTime);
			if (tmNow < tmInterval){
				tintColor.a = fPart;
			} else if (fPart < 0.5){
				s_fGlowMin = 0.5f;
				tintColor.a = 0.5f - fPart;
			} else {
				tintColor.a = fPart - 0.5f;
			}
			tintColor.a += s_fGlowMin;
			m_matGlowing.SetColor("_TintColor", tintColor);
		}
		switch (TouchContrl.SingleTouchCtrl().ColliderName())
		{
		case "goLight":
			onTriggerLight();
			break;
		case "goLion":
			onTriggerLion();
			break;
		case "goBack":
			onTriggerBack();
			break;
		case "goBall":
			onTriggerBall();
			break;
		}
	}

	//自动播放动画
	void AutoPlayAnimation(){
		// These names go to the Animator as they are and match no tail case in playAnimation, so
		// LionAutoPlay plays the tail itself.
		AniName = new string[]   {"tap1 0", "tap2 0", "tap3 0", "startSleep"};
		AniNum = new System.Collections.Generic.List<string>(AniName);
	}

	void LionAutoPlay()
	{
		// Each call plays AniName[playcount] and advances. The startSleep step also calls
		// onTriggerLight, which darkens the scene and cancels any queued step.
		if (AniNum.Count > 0) {	//如果AniNum有数据的情况下才调用播放动画
			playAnimation (AniName [playcount]);	//代码修改动画播放
			if (AniName [playcount] == "startSleep") {
				m_animTailBG.Play ("tap1");
				onTriggerLight ();
			}
			if (AniName [playcount] == "tap1 0") {
				m_animTailBG.Play ("tap1");
			}
			if (AniName [playcount] == "tap2 0") {
				m_animTailBG.Play ("tap1");
			}
			if (AniName [playcount] == "tap3 0") {
				m_animTailBG.Play ("tap3");
			}
			playcount++;
		}
	}
	void onTriggerLight() {
		if(s_estatusLight == ELightStatus.On){
			turnoffLight();
			playAnimation("startSleep");
			s_estatusLight = ELightStatus.Off;
			CancelAutoFunction();
		}
	}

	//只是在函数里调用其他函数
	void CancelOnTriggerBack()
	{
		if (IsInvoking ("onTriggerBack")) {
			CancelInvoke("onTriggerBack");
		}
	}

	void CancelAutoFunction()
	{
		if (J_MENU_Control.isautoplay && IsInvoking("LionAutoPlay")){
			CancelInvoke("LionAutoPlay");
		}
	}

	void onTriggerLion() {
		nameAnim = string.Empty;
		if(s_estatusLight == ELightStatus.On){
			// m_iTab cycles 1, 2, 3 and then resets to 0, so the fourth tap plays tap1 again.
			m_iTab++;
			switch(m_iTab){
			case 1:
				nameAnim = "tap1";
				CancelAutoFunction();
				break;
			case 2:
				nameAnim = "tap2";
				CancelAutoFunction();
				break;
			case 3:
				nameAnim = "tap3";
				CancelAutoFunction();
				m_iTab = 0;
				break;
			}
		} else if (!J_MENU_Control.isautoplay){
			// With the light off, a tap only answers with a blink, and only while the sleep state
			// is current.
			if(m_animLion.GetCurrentAnimatorStateInfo(0).IsName("sleep")){
				nameAnim = "blink";
			}
		}
		
		if(nameAnim != string.Empty){
			playAnimation(nameAnim);
		}
	}
	void onTriggerBack()
	{
		// Already leaving: a second load would queue behind the held one and stall.
		if(async != null) return;
		GameObject.Find("DarkObj").SendMessage("TurnDark");
		async=Application.LoadLevelAsync("Setting");
		// Activation waits for LoadSetting, which gives DarkObj 2.1 seconds to darken.
		async.allowSceneActivation=false;
		Invoke("LoadSetting",2.1f);
		if(J_MENU_Control.isautoplay)
		{
			GameObject.Find("goPlaceHome").SendMessage("CloseSTopBtnAsyn");
		}
		I_Intro_SceneSelection.IsSetting=true;
	}
	
	void LoadSetting()
	{
		async.allowSceneActivation=true;
	}

	void onTriggerBall() {
		if(s_estatusLight == ELightStatus.On){
			CancelAutoFunction();
			playAnimation("tap2");
		}
	}

	void turnoffLight() {
		// Index i pairs each bright material with the dark texture loaded for it, so m_texDark
		// needs at least as many entries.
		for (int i = 0; i < m_matLionBright.Length; i++){
			m_matLionBright[i].mainTexture = m_texDark[i];
		}
		for (int i = 0; i < m_goWagonLightStar.Length; i++){
			m_goWagonLightStar[i].SetActive(false);
		}
		Color tintColor = m_matGlowing.GetColor("_TintColor");
		tintColor.a = 0f;
		m_matGlowing.SetColor("_TintColor", tintColor);
	}
	void startGlowing() {
		if (s_bGlowing) {
			return;
		}
		s_bGlowing = true;
		m_tmGlowingStart = Time.time;
	}

	/// <summary>
	/// The tail follows tap1 for tap1, tap2 and startSleep, and tap3 for tap3. It ignores other
	/// names such as sleep or blink.
	/// </summary>
	void playAnimation(string nameAnim) {
		m_animLion.Play(nameAnim);
		if(nameAnim == "tap3"){
			m_animTailBG.Play(nameAnim);
		} else if(nameAnim == "tap1") {
			m_animTailBG.Play(nameAnim);
		} else if(nameAnim == "startSleep") {
			m_animTailBG.Play("tap1");
		} else if(nameAnim == "tap2") {
			m_animTailBG.Play("tap1");
		}
	}
}

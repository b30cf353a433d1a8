/*
 * Runs the rabbit scene. Collider taps play rabbit animations and show or hide rocket effects, and
 * the light switch swaps bright textures for dark ones before the sleep animations. Light state,
 * current sleep loop and glow flag are static, so a reload resumes where the rabbit was left.
 * Autoplay steps through a fixed list, one entry each time idle begins, and leaves for the Setting
 * scene two seconds after SleepLoop1 starts, holding the load while the scene darkens.
 */
using UnityEngine;

public class F_RABBITPlay : MonoBehaviour {

	public static ELightStatus s_estatusLight = ELightStatus.On;
    /// <summary>
    /// The sleep loop to resume when the scene loads with the light off. Taps while asleep advance
    /// it from SleepLoop1 to SleepLoop2 to SleepLoop3.
    /// </summary>
    private static string s_nameSleep = "SleepLoop1";

	Animator m_animatorRabbit;
	Animator m_animFireRocket;

	GameObject m_goGlowing;
	Material m_matSwitch;

	int iTab;
	Material[] m_matBrightRabbit;
	Texture2D[] m_texDarkRabbit;
	GameObject m_goStarC5p;
	GameObject m_goFirework;
	GameObject m_goFire;
	static bool s_bGlowing = false;
	static float s_fGlowMin = 0.0f;
	float m_tmGlowingStart;

	string nameAnim;
	AsyncOperation async;

	//自动播放
	string[] AniName; //保存动画名称及次数
	System.Collections.Generic.List<string> AniNum =  new System.Collections.Generic.List<string>();
	int playcount = 0;  //播放累计次数

	// Use this for initialization
	void Start () {
		m_animatorRabbit = GetComponent<Animator>();

		m_goGlowing = GameObject.Find ("planeGlowing");
		m_matSwitch = m_goGlowing.GetComponent<MeshRenderer>().material;

		GameObject[] goLightObj = GameObject.FindGameObjectsWithTag ("BrightRabbit");
		funcCommon.loadDarkTexture(goLightObj, out m_matBrightRabbit, out m_texDarkRabbit);

		m_goStarC5p = GameObject.Find ("Extra_StarC5p");
		m_goFirework = GameObject.Find ("Extra_Firework");
		m_goFire = GameObject.Find ("fire");

		// The glow plane stays hidden until startGlowing runs; the static flag lets a reloaded
		// scene show it at once.
		if (!s_bGlowing) {
			m_goGlowing.SetActive(false);
		}

		if (s_estatusLight == ELightStatus.On){
		} else {
			turnOffLight();
			playAnimation(s_nameSleep);
		}
		
		Invoke ("startGlowing", 5f);

		if (J_MENU_Control.isautoplay)	{
			AutoPlayAnimation();   //自动播放
		}
	}
    
	void animBegin(string nameAnim) {
		if(J_MENU_Control.isautoplay){
			if(nameAnim == "idle"){		//----待机动画播放一次后调用自动播放
				Invoke ("BabbitAutoPlay", 2f);
			}
			if (nameAnim == "SleepLoop1")  //睡觉动画开始播放后延迟2s开始执行回调函数，关闭场景
			{
				Invoke ("onTriggerBack", 2f);
			}
		}

		if(nameAnim == "tap2_rocket"){
			m_goFirework.SetActive(true);
			m_goFire.SetActive(true);
			// Tap 3 switched their renderers off.
			m_goFirework.GetComponent<Renderer>().enabled = true;
			Renderer[] arrFireRenderer = m_goFire.GetComponentsInChildren<Renderer> ();
			for (int i = 0; i < arrFireRenderer.Length; i++) {
				arrFireRenderer[i].enabled = true;
			}
		} 
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){
			onTriggerLight();
			onTriggerBack();
		}
		// Same glow curve as the lion scene: a fade-in to 1 over two seconds, then a two-second
		// swing between 1 and 0.5. For example, tmNow 3.5 gives fPart 0.75 and alpha 0.25 + 0.5 =
		// 0.75.
		if(s_estatusLight == ELightStatus.On && s_bGlowing){
			Color tintColor = m_matSwitch.GetColor("_TintColor");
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
			m_matSwitch.SetColor("_TintColor", tintColor);
		}
		switch (TouchContrl.SingleTouchCtrl().ColliderName())
		{
		case "goLight":
			onTriggerLight();
			break;
		case "goRabbit":
		case "goRabbit2":
			onTriggerRabbit();
			break;
		case "goStars":
			onTriggerStars();
			break;
		case "goBack":
			onTriggerBack();
			break;
		}
	}

	//自动播放动画
	void AutoPlayAnimation(){
		AniName = new string[]   {"tap1_oneSwipe 0", "tap2_rocket 0", "tap3_fallingStars 0", "startSleep"};
		AniNum = new System.Collections.Generic.List<string>(AniName);
	}
	
	void BabbitAutoPlay()
	{
		// This autoplay step is scheduled by animBegin on idle. The rocket step switches the
		// firework and fire on here, and the startSleep step hands over to onTriggerLight.
		if (AniNum.Count > 0){	//如果AniNum有数据的情况下才调用播放动画
			playAnimation(AniName[playcount]);	//代码修改动画播放
			if(AniName[playcount] == "tap2_rocket 0")	{
				m_goFirework.SetActive(true);
				m_goFire.SetActive(true);
			}
			if (AniName[playcount] == "startSleep"){
				onTriggerLight();
			}
			playcount ++;
		}
	}

	void turnOffLight() {
		for (int i = 0; i < m_matBrightRabbit.Length; i++){
			// Null dark textures are skipped, which leaves that material bright.
			if(m_texDarkRabbit[i]){
				m_matBrightRabbit[i].mainTexture = m_texDarkRabbit[i];
			}
		}
		Color tintColor = m_matSwitch.GetColor("_TintColor");
		tintColor.a = 0f;
		m_matSwitch.SetColor("_TintColor", tintColor);
		m_goGlowing.SetActive(false);
	}

	void onTriggerLight () {
		nameAnim = string.Empty;
		if(s_estatusLight == ELightStatus.On){
			turnOffLight();
			s_estatusLight = ELightStatus.Off;
			CancelAutoFunction();		//调用暂停自动播放
			nameAnim = "startSleep";
		}
		
		// When the light is already off, the name stays empty and playAnimation does nothing.
		playAnimation(nameAnim);
	}
	//只是在函数里调用其他函数
	void CancelOnTriggerBack()
	{
		if (IsInvoking ("onTriggerBack")) {
			CancelInvoke("onTriggerBack");
		}
	}
	
	void CancelAutoFunction()  //兔子自动演示播放是否暂停
	{
		if (J_MENU_Control.isautoplay && IsInvoking("BabbitAutoPlay")){
			CancelInvoke("BabbitAutoPlay");
		}
	}

	void onTriggerRabbit () {
		nameAnim = string.Empty;
		if(s_estatusLight == ELightStatus.On){
			iTab++;
			// iTab runs 1, 2, 3 and then resets, so taps cycle through swipe, rocket and falling
			// stars.
			switch(iTab){
			case 1:
				nameAnim = "tap1_oneSwipe";
				CancelAutoFunction();		//调用暂停自动播放
				// In autoplay, taps 1 and 2 also hide the firework and fire that the autoplay
				// rocket step switched on.
				if(J_MENU_Control.isautoplay)
				{
					m_goFirework.SetActive(false);
					m_goFire.SetActive(false);
				}		
			break;
			case 2:
				nameAnim = "tap2_rocket";
				m_goStarC5p.SetActive(true);

				CancelAutoFunction();
				if(J_MENU_Control.isautoplay)
				{
					m_goFirework.SetActive(false);
					m_goFire.SetActive(false);
				}
			break;
			case 3:
				nameAnim = "tap3_fallingStars";
				CancelAutoFunction();
				m_goStarC5p.SetActive(false);
				// Child renderers are disabled as well, so the fire stays hidden even if it is
				// activated again, until the rocket's next start.
				Renderer[] arrFireRenderer = m_goFire.GetComponentsInChildren<Renderer> ();
				m_goFirework.SetActive(false);   //关闭火箭燃烧物体
				m_goFire.SetActive(false);   //关闭火箭物体
				m_goFirework.GetComponent<Renderer>().enabled = false;
				for (int i = 0; i < arrFireRenderer.Length; i++) {
					arrFireRenderer[i].enabled = false;
				}
				break;
			}
			if (iTab == 3) {
				iTab = 0;
			}
		} else {
			// Asleep, tap4 plays from SleepLoop1 and tap5 from SleepLoop2, and each also moves the
			// loop to resume on reload. SleepLoop3 gives no reaction.
			if (s_estatusLight == ELightStatus.Off && !J_MENU_Control.isautoplay){
				AnimatorStateInfo state = m_animatorRabbit.GetCurrentAnimatorStateInfo(0);
				if(state.IsName("SleepLoop1")){
					nameAnim = "tap4";
					s_nameSleep = "SleepLoop2";
				} else if(state.IsName("SleepLoop2")){
					nameAnim = "tap5";
					s_nameSleep = "SleepLoop3";
				}
			}
		}
		
		playAnimation(nameAnim);
	}

	void startGlowing() {
		// Unlike the static flag, the floor resets to 0, so every call restarts the fade-in from
		// transparent.
		s_fGlowMin = 0f;
		m_goGlowing.SetActive(true);
		s_bGlowing = true;
		m_tmGlowingStart = Time.time;
	}

	void onTriggerStars() {
		if(s_estatusLight == ELightStatus.On){
			playAnimation("tap3_fallingStars");
		}
	}
	void onTriggerBack()
	{
		// Already leaving: a second load would queue behind the held one and stall.
		if(async != null) return;
		GameObject.Find("DarkObj").SendMessage("TurnDark");
		// The async load is held: DarkObj darkens first and LoadSetting activates Setting 2.1
		// seconds later. In autoplay, goPlaceHome is also told to close its button.
		async=Application.LoadLevelAsync("Setting");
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

	void playAnimation(string nameAnim) {
		// Empty names are ignored; any other name plays on layer 0.
		if(nameAnim != string.Empty){
			m_animatorRabbit.Play(nameAnim, 0);
		}
	}
	
}

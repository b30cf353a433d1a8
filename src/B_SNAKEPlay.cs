/*
 * Drives the snake scene. Taps cycle the snake through tail, spoon and ball tricks, the light
 * switch darkens its textures and sends it to sleep, and the back control loads the Setting scene
 * after a fade. playAnimation keeps the chimney and any Christmas-ball animators in step with the
 * snake. Light and glow state are static, so a reloaded scene starts dark and sleeping if the
 * lights were turned off. In autoplay, animBegin chains each idle start into the next scripted
 * step and the sleep loop into leaving the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_SNAKEPlay : MonoBehaviour {
	public static ELightStatus s_estatusLight = ELightStatus.On;
	
	private Animator m_animSnake, m_animChimney;
	int m_iTab;
	
	Material[] m_matSnakeBright;
	Texture2D[] m_texDark;
	Material m_matGlowing;
	
	/// <summary>
	/// Static, so the glow starts only once. Later loads find it set and skip resetting
	/// m_tmGlowingStart.
	/// </summary>
	static bool s_bGlowing = false;
	static float s_fGlowMin;
	
	float m_tmGlowingStart;

	string nameAnim;
	public static bool issnake;

	void Start () {
		issnake = true;
		m_animSnake = GetComponent<Animator>();
		m_animChimney = GameObject.Find("Snake_Chimney").GetComponent<Animator>();
		m_iTab = 0;
		
		m_matGlowing = GameObject.Find("goGlowing").GetComponent<Renderer>().material;
		m_goCloudA1=GameObject.Find("chimney:chimney_cloudA1");
		m_goCloudA2=GameObject.Find("chimney:chimney_cloudA2");
		
		GameObject[] goBallXmas = GameObject.FindGameObjectsWithTag("SnakeRotateBall");
		if(goBallXmas.Length > 0) {
			m_animBallXmas = new Animator[goBallXmas.Length];
			// m_animBallXmas is created only when tagged balls exist. Otherwise it stays null and
			// playAnimation skips the balls.
			for (int i = 0; i < goBallXmas.Length; i++) {
				m_animBallXmas[i] = goBallXmas[i].GetComponent<Animator>();
			}
		}
		
		GameObject[] brights = GameObject.FindGameObjectsWithTag("BrightSnake");
		m_matSnakeBright = new Material[brights.Length];
		m_texDark = new Texture2D[brights.Length];
		for(int i=0; i<m_matSnakeBright.Length; i++) {
			m_matSnakeBright[i] = brights[i].GetComponent<Renderer>().material;
			string name = m_matSnakeBright[i].mainTexture.name;
			name = "Texture/" + name.Replace("bright","dark");
			m_texDark[i] = (Texture2D)Resources.Load(name);
		}

		if(s_estatusLight == ELightStatus.Off) {
			turnoffLight();
			playAnimation("N07_Sleep");
		}
		
		// The tinted glow begins five seconds after the scene starts.
		Invoke("startGlowing", 5f);
		
		if(J_MENU_Control.isautoplay){
			AutoPlayAnimation();
		}
	}
	
	void animBegin(string nameAnim) {

		if(J_MENU_Control.isautoplay){
			if(nameAnim=="N01_Idle" || nameAnim=="N04_Idle2" ){
				Invoke("SnakeAutoPlay",2f);
			}
			if(nameAnim == "N07_Sleep"){
				Invoke("onTriggerBack", 3f);
			}
		}else{
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)) {
			onTriggerLight();
			onTriggerBack();
		}
		if(s_estatusLight == ELightStatus.On && s_bGlowing) {
			// Alpha follows a two-second cycle. While s_fGlowMin is still 0 it first climbs from 0
			// to 1, then s_fGlowMin becomes 0.5 and alpha dips from 1.0 to 0.5 and back. For
			// example, at t=2.5 s the fraction 0.25 gives 0.5-0.25+0.5 = 0.75, and at t=3.0 s it
			// bottoms out at 0.5.
			Color col = m_matGlowing.GetColor("_TintColor");
			float durTime = 2.0f;
			float time = Time.time - m_tmGlowingStart;
			float alphaPos = time/durTime;
			float alpha = alphaPos - Mathf.Floor(alphaPos);
			if(time < durTime) {
				col.a = alpha;
			} else if(alpha < 0.5f) {
				s_fGlowMin = 0.5f;
				col.a = 0.5f - alpha;
			} else {
				col.a = alpha - 0.5f;
			}
			col.a += s_fGlowMin;
			m_matGlowing.SetColor("_TintColor", col);
		}
		string name = TouchContrl.SingleTouchCtrl().ColliderName();
		if(name != null) {
			switch(name) {
			case ("goLight"):
				onTriggerLight();
				break;
			case ("goSnake"):
				onTriggerSnake();
				break;
			case ("goBack"):
				onTriggerBack();
				break;
			case ("goBall"):
				onTriggerBall();
				break;
			case ("goSpoon"):
				onTriggerSpoon();
				break;
			default:
				break;
			}
		}
	}
	
	string[]AniName;
	List<string>AniNum;
	int playcount;
	public static int s_iPlayed = 0;
	void AutoPlayAnimation(){
		
		AniName= new string[4]{"N02_TailAction 0","N03_SpoonAction 0","N05_BallAction 0","N06_GoToSleep"};
		AniNum= new List<string> (AniName);
	}
	GameObject m_goCloudA1;
	GameObject m_goCloudA2;
	void SnakeAutoPlay(){
		if(AniNum.Count>0){
			playAnimation(AniName[playcount]);
			if(AniName[playcount] == "N06_GoToSleep"){
				// Reaching the bedtime step also switches the light off.
				onTriggerLight();
			}
			playcount++;
		}
	}
	
	void onTriggerLight() {
		if(s_estatusLight == ELightStatus.On) {
			// The dark textures, zero glow alpha and hidden clouds take effect immediately, before
			// the sleep animation plays.
			turnoffLight();
			s_estatusLight = ELightStatus.Off;
			CancelAutoFunction();
			m_goCloudA1.SetActive(false);
			m_goCloudA2.SetActive(false);
			playAnimation("N06_GoToSleep");
		}
	}
	void CancelOnTriggerBack(){
		if(IsInvoking("onTriggerBack"))
			CancelInvoke("onTriggerBack");
	}
	void CancelAutoFunction(){
		if(J_MENU_Control.isautoplay && IsInvoking("SnakeAutoPlay")){
			CancelInvoke("SnakeAutoPlay");
		}
	}
	
	
	void onTriggerSnake() {
		nameAnim = string.Empty;
		if(s_estatusLight == ELightStatus.On) {
			m_iTab++;
			// Step 3 resets the counter, so taps cycle tail, spoon, ball. With the light off, no
			// tap plays anything.
			switch(m_iTab) {
			case (1):
				Debug.Log("first");
				nameAnim = "N02_TailAction";
				
				CancelAutoFunction();
				
				break;
			case (2):
				Debug.Log("second");
				nameAnim = "N03_SpoonAction";
				CancelAutoFunction();
				
				break;
			case (3):
				Debug.Log("third");
				nameAnim = "N05_BallAction";
				CancelAutoFunction();
				
				m_iTab = 0;
				break;
			default:
				break;
			}
		}
		
		if(nameAnim != string.Empty) {
			playAnimation(nameAnim);
		}
	}
	
	void onTriggerBack() {
		// Already leaving: a second load would queue behind the held one and stall.
		if(async != null) return;
		GameObject.Find("DarkObj").SendMessage("TurnDark");
		// Held until LoadSetting releases it 2.1 seconds later, which gives the fade time to
		// finish.
		async = Application.LoadLevelAsync("Setting");
		async.allowSceneActivation = false;
		Invoke("LoadSetting",2.1f);
		if(J_MENU_Control.isautoplay){
			GameObject.Find("goPlaceHome").SendMessage("CloseSTopBtnAsyn");
		}
		I_Intro_SceneSelection.IsSetting = true;
		issnake = true;
	}
	AsyncOperation async;
	void LoadSetting(){
		async.allowSceneActivation = true;
	}
	
	void onTriggerBall() {
		if(s_estatusLight == ELightStatus.On) {
			playAnimation("N05_BallAction");
			// Resetting to 0 makes the next snake tap start again at the tail trick.
			m_iTab = 0;
		}
	}
	
	void onTriggerSpoon() {
		if(s_estatusLight == ELightStatus.On) {
			playAnimation("N03_SpoonAction");
			// Setting 2 makes the next snake tap play the ball trick.
			m_iTab = 2;
		}
	}

	void startGlowing() {
		if(s_bGlowing) {
			return;
		}
		s_bGlowing = true;
		m_tmGlowingStart = Time.time;
	}

	void turnoffLight() {
		for(int i=0; i<m_matSnakeBright.Length; i++) {
			m_matSnakeBright[i].mainTexture = m_texDark[i];
		}
		Color col = m_matGlowing.GetColor("_TintColor");
		col.a = 0;
		m_matGlowing.SetColor("_TintColor", col);
	}
	
	Animator[] m_animBallXmas;
	
	void playAnimation(string nameAnim) {
		m_animSnake.Play(nameAnim);
		// The chimney follows only idle, bedtime and sleep, and sleep sets it to its "Empty"
		// state.
		if(nameAnim == "N01_Idle") {
			m_animChimney.Play("N01_Idle");
		} else if(nameAnim == "N06_GoToSleep") {
			m_animChimney.Play("N06_GoToSleep");
		} else if(nameAnim == "N07_Sleep") {
			m_animChimney.Play("Empty");
		}
		if(m_animBallXmas != null) {
			// The balls play their own ball action only alongside the snake's, and fall back to
			// idle for any other name.
			if(nameAnim == "N05_BallAction") {
				for (int i = 0; i < m_animBallXmas.Length; i++) {
					m_animBallXmas[i].Play("N05_BallAction");
				}
			} else {
				for (int i = 0; i < m_animBallXmas.Length; i++) {
					m_animBallXmas[i].Play("N01_Idle");
				}
			}
		}
	}
}

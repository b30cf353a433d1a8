/*
 * Drives the bear scene. Taps on named colliders step the bear through a three-part trick cycle,
 * the light switch sends it to sleep and darkens its textures, and the back control loads the
 * Setting scene after a fade. Light state, the blown-up balloon and the sleep count are static, so
 * they survive scene reloads, and Start restores the dark, sleeping or popped look from them.
 * Animation starts report through animBegin and animation events through animPlaying. In autoplay,
 * these callbacks chain each idle into the next scripted step and the sleep loop into leaving the
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class A_BEARPlay : MonoBehaviour {
	/// <summary>
	/// Static, so the lights stay out when the scene loads again, and Start reads it to restore the
	/// sleeping state.
	/// </summary>
	public static ELightStatus s_estatusLight = ELightStatus.On;
	
	private Animator m_animBear;
	/// <summary>
	/// Tap counter for the lit bear: 1, 2 and 3 pick hums, balloon trick and pop, and step 3 resets
	/// it to 0.
	/// </summary>
	int m_iTab;

	int m_iTab2;
	
	Material[] m_matBearBright;
	Texture2D[] m_texDark;
	
	GameObject m_goBalloonTur;
	GameObject m_goBalloonTurLace;
	GameObject m_goCandle;
	GameObject m_goTurquoisInstead;
	GameObject[] m_goBalloon;
	GameObject[] m_goBalloon2;
	GameObject m_goHatStar;
	float m_tmFlashHatStar;
	GameObject m_goBrightOB;
	
	/// <summary>
	/// Counts sleep-loop starts and persists across scene loads.
	/// </summary>
	static int s_iPlayed = 0;
	public static bool s_bBlowUp = false;

	void Start () {
		m_animBear = GetComponent<Animator>();
		m_iTab = 0;
		m_iTab2=0;

		m_goBalloonTur = GameObject.Find("Bear:BalloonTurquois_balloonTurquois");
		m_goBalloonTurLace = GameObject.Find("Bear:BalloonTurquois_balloonTurquoisLace");
		m_goCandle = GameObject.Find("Bear:CandleParent");
		m_goTurquoisInstead = GameObject.Find("Bear_popstring");
		m_goBrightOB = GameObject.Find("wagon_new:wagon_wagon_bright_OutsideB");

		m_goBalloon = GameObject.FindGameObjectsWithTag("BearBalloon");
		m_goBalloon2 = GameObject.FindGameObjectsWithTag("BearBalloon2");
		m_goHatStar = GameObject.Find("BearChristmasHat_bright_bulb_on");
		m_tmFlashHatStar = Time.time;
		
		GameObject[] brights = GameObject.FindGameObjectsWithTag("BrightBear");
		m_matBearBright = new Material[brights.Length];
		m_texDark = new Texture2D[brights.Length];
		for(int i=0; i<m_matBearBright.Length; i++) {
			m_matBearBright[i] = brights[i].GetComponent<Renderer>().material;
			// Dark textures are found by name, so a main texture "bear_bright" loads
			// "Texture/bear_dark" from Resources. A missing one gives null, which turnOffLight
			// skips.
			string name = m_matBearBright[i].mainTexture.name;
			name = "Texture/" + name.Replace("bright","dark");
			m_texDark[i] = (Texture2D)Resources.Load(name);
		}

		if(s_bBlowUp) {
			m_goTurquoisInstead.SetActive(true);
			m_goBalloonTur.SetActive(false);
			m_goBalloonTurLace.SetActive(false);
		} else {
			m_goTurquoisInstead.SetActive(false);
		}

		// With the lights already off, the candle is hidden and the bear goes straight into its
		// sleep loop instead of replaying the blow-out.
		if(s_estatusLight == ELightStatus.On) {
		} else {
			m_goCandle.SetActive(false);
			turnOffLight();
			playAnimation("SleepLoop");
		}
		
		if(J_MENU_Control.isautoplay){
			AutoPlayAnimation();
		}		
	}
	
	void animBegin(string nameAnim) {
		if(J_MENU_Control.isautoplay){
			if(nameAnim=="idle"){
				Invoke("BearAutoPlay",2f);
			}
			if(nameAnim=="SleepLoop"){
				Invoke("onTriggerBack",3f);
			}
		}
		if(nameAnim == "tap2_balloonTrick") {
			for(int i=0; i<m_goBalloon.Length; i++) {
				m_goBalloon[i].SetActive(true);
			}
		} else if(nameAnim == "tap3_pop") {
			for(int i=0; i<m_goBalloon2.Length; i++) {
				m_goBalloon2[i].SetActive(true);
			}
		}
		if (nameAnim == "SleepLoop") {
			s_iPlayed++;
			// Fires only on the tenth start. Once the count is past 10, including after
			// onTriggerBalloon sets it to 10, it never fires again.
			if(s_iPlayed == 10) {
				playAnimation("unexpected");
			}
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)) {
			onTriggerLight();
			onTriggerBack();
		}
		// A null name means no collider was touched this frame. In autoplay with the lights out,
		// all touches are ignored.
		string name = TouchContrl.SingleTouchCtrl().ColliderName();
		if(name != null) {
			if(J_MENU_Control.isautoplay && s_estatusLight == ELightStatus.Off) {
				return;
			}
			switch(name) {
			case ("goLight"):
				onTriggerLight();
				break;
			case ("goBear"):
				onTriggerBear();
				break;
			case ("goBalloon"):
				onTriggerBalloon();
				break;
			case ("goBack"):
				onTriggerBack();
				break;
			default:
				break;
			}
		}
		
		if(m_goHatStar && m_goHatStar.activeSelf) {
			// Toggles the hat star's renderer about once a second so it blinks.
			if(Time.time - m_tmFlashHatStar > 1.0f) {
				m_goHatStar.renderer.enabled = !m_goHatStar.renderer.enabled;
				m_tmFlashHatStar = Time.time;
			}
		}
	}
	
	string nameAnim;
	string[]AniName;
	List<string>AniNum;
	int playcount;
	void AutoPlayAnimation(){
		
		// The scripted order is hums, balloon trick, pop, then bedtime, and each entry is an
		// Animator state name passed to Play.
		AniName= new string[4]{"tap1_hums 0","tap2_balloonTrick01","tap3_pop 0","startSleep_blow"};
		AniNum= new List<string> (AniName);
	}
	void BearAutoPlay(){
		// Runs two seconds after each idle start in autoplay, and playcount moves one step through
		// AniName per call.
		if(AniNum.Count>0){
			playAnimation(AniName[playcount]);
			if(AniName[playcount] == "tap2_balloonTrick01"){
				for(int i=0; i<m_goBalloon.Length; i++) {
					m_goBalloon[i].SetActive(true);
				}
			}
            // The last step also switches the light off, which cancels pending steps and sets the
            // light status.
            if(AniName[playcount] == "startSleep_blow")
                onTriggerLight();
			playcount++;
		}
	}
	
	void onTriggerLight() {
		// Only the lit bear reacts. The textures go dark later, when the blow animation raises the
		// "Blowed" event in animPlaying.
		if(s_estatusLight == ELightStatus.On) {
			nameAnim = "startSleep_blow";
			for(int i=0; i<m_goBalloon.Length; i++) {
				m_goBalloon[i].SetActive(false);
			}
			playAnimation(nameAnim);
			CancelAutoFunction();
			s_estatusLight = ELightStatus.Off;
		} else {
		}
	}
	void CancelOnTriggerBack(){
		if(IsInvoking("onTriggerBack"))
			CancelInvoke("onTriggerBack");
	}
	void CancelAutoFunction(){
		if(J_MENU_Control.isautoplay && IsInvoking("BearAutoPlay")){
			CancelInvoke("BearAutoPlay");
		}
	}
	
	void onTriggerBear() {
		nameAnim = string.Empty;
		if(s_estatusLight == ELightStatus.On) {
			m_iTab++;
			switch(m_iTab) {
				case (1):
				nameAnim = "tap1_hums";
					CancelAutoFunction();
					if(J_MENU_Control.isautoplay){

				for(int i=0; i<m_goBalloon.Length; i++) {
					m_goBalloon[i].SetActive(false);
					m_goBalloon[i].GetComponent<Renderer>().enabled=false;
				}
			}

					for(int i=0; i<m_goBalloon2.Length; i++) {
						m_goBalloon2[i].SetActive(false);
						m_goBalloon2[i].GetComponent<Renderer>().enabled=false;
					}


					break;
				case (2):
				m_iTab2++;
				if(J_MENU_Control.isautoplay){
					nameAnim = "tap2_balloonTrick2";
					CancelAutoFunction();
					for(int i=0; i<m_goBalloon.Length; i++) {
						m_goBalloon[i].SetActive(true);
					}
					for(int i=0; i<m_goBalloon2.Length; i++) {
						m_goBalloon2[i].SetActive(false);
					}
				}else{
					// Random.Range with int bounds excludes the maximum, so this picks trick 1, 2
					// or 3.
					int rand = Random.Range(1,4);
					nameAnim = "tap2_balloonTrick" + rand;
					CancelAutoFunction();

					for(int i=0; i<m_goBalloon.Length; i++) {
						m_goBalloon[i].SetActive(true);
					}
				
					for(int i=0; i<m_goBalloon2.Length; i++) {
						m_goBalloon2[i].SetActive(true);
					}

				}


					break;
				case (3):
					nameAnim = "tap3_pop";
					CancelAutoFunction();
					for(int i=0; i<m_goBalloon.Length; i++) {
					m_goBalloon[i].SetActive(false);
					m_goBalloon[i].GetComponent<Renderer>().enabled=false;
				}
				
				for(int i=0; i<m_goBalloon2.Length; i++) {
					m_goBalloon2[i].SetActive(false);
						m_goBalloon2[i].GetComponent<Renderer>().enabled=false;
				}
					m_iTab = 0;
					break;
				default:
					break;
			}
		} else {
			// In the dark, only a bear already in its sleep loop responds. Otherwise nameAnim
			// stays empty and nothing plays.
			if((m_animBear.GetCurrentAnimatorStateInfo(0).IsName("SleepLoop"))) {
				nameAnim = "tap4_sleepHums";
			}
		}
		
		if(nameAnim != string.Empty) {
			playAnimation(nameAnim);
		}
	}
	
	void onTriggerBalloon() {
		// The balloon reacts only while the bear sleeps and only before it has been blown up.
		if(!m_animBear.GetCurrentAnimatorStateInfo(0).IsName("SleepLoop")) {
			return;
		}
		if(s_bBlowUp) {
			return;
		}
		playAnimation("unexpected");
		s_iPlayed = 10;
	}
	
	void onTriggerBack() {
		// Already leaving: a second load would queue behind the held one and stall.
		if(async != null) return;
		GameObject.Find("DarkObj").SendMessage("TurnDark");
		// The loaded scene is held back until LoadSetting releases it 2.1 seconds later, which
		// leaves time for the fade to dark.
		async = Application.LoadLevelAsync("Setting");
		async.allowSceneActivation = false;
		Invoke("LoadSetting",2.1f);
		if(J_MENU_Control.isautoplay){
			GameObject.Find("goPlaceHome").SendMessage("CloseSTopBtnAsyn");
		}
		I_Intro_SceneSelection.IsSetting = true;
	}
	AsyncOperation async;
	void LoadSetting(){
		async.allowSceneActivation = true;
	}

	void animPlaying(string nameEvent) {
		// "Blowed" applies the dark look. "BlowUp" swaps the balloon for its popped string and
		// records that, so later loads keep it.
		if(nameEvent == "Blowed") {
			turnOffLight();
			s_estatusLight = ELightStatus.Off;
		} else if(nameEvent == "BlowUp") {
			s_bBlowUp = true;
			m_goTurquoisInstead.SetActive(true);
			m_goBalloonTur.SetActive(false);
			m_goBalloonTurLace.SetActive(false);
		}
	}
	
	void turnOffLight() {
		for(int i=0; i<m_matBearBright.Length; i++) {
			Material mat = m_matBearBright[i];
			if(m_texDark[i]) {
				mat.mainTexture = m_texDark[i];
			} else {
			}
		}
		if(m_goHatStar) {
			m_goHatStar.SetActive(false);
		}
		m_goBrightOB.SetActive(false);
	}
	
	void onLoadNextScene() {
	}
	
	void playAnimation(string nameAnim) {
		m_animBear.Play(nameAnim,0);
	}
}

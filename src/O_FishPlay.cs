using UnityEngine;

/// <summary>
/// The fish scene's script, on ClownFishExport_an01: the light switch puts the fish to sleep, goBack
/// returns to Setting, and auto-play plays it to sleep. The fish has no taps.
/// </summary>
public class O_FishPlay : MonoBehaviour {
	// Static, so the light state carries over scene loads as in the other animals.
	public static ELightStatus s_estatusLight = ELightStatus.On;
	private Animator m_animatorFish;
	private Material[] m_matBrightFish;
	private Texture2D[] m_texDarkFish;
	private AsyncOperation m_async;

	void Start () {
		m_animatorFish = GetComponent<Animator>();
		funcCommon.loadDarkTexture(GameObject.FindGameObjectsWithTag("BrightFish"), out m_matBrightFish, out m_texDarkFish);
		// A light turned off in an earlier visit restores the dark textures and the sleep loop.
		if(s_estatusLight == ELightStatus.Off){
			turnOffLight();
			m_animatorFish.Play("sleepLoop", 0);
		}
	}

	// Auto-play: the fish goes to sleep 5 s after idle begins, and returns 3 s into the sleep loop.
	void animBegin(string nameAnim){
		if(J_MENU_Control.isautoplay){
			if(nameAnim == "idle"){
				Invoke("onTriggerLight", 5f);
			}
			if(nameAnim == "sleepLoop"){
				Invoke("onTriggerBack", 3f);
			}
		}
	}

	void Update () {
		string name = TouchContrl.SingleTouchCtrl().ColliderName();
		if(name == "goLight"){
			onTriggerLight();
		}
		else if(name == "goBack"){
			onTriggerBack();
		}
	}

	// Materials with no dark texture keep their bright one.
	void turnOffLight(){
		for(int i = 0; i < m_matBrightFish.Length; i++){
			if(m_texDarkFish[i]){
				m_matBrightFish[i].mainTexture = m_texDarkFish[i];
			}
		}
	}

	// One-way switch: with the light already off it does nothing.
	void onTriggerLight(){
		if(s_estatusLight == ELightStatus.On){
			turnOffLight();
			s_estatusLight = ELightStatus.Off;
			m_animatorFish.Play("startSleep", 0);
			GetComponent<audioCommon>().playLightSwitch();
			Invoke("sayGoodNight", 2f);
		}
	}

	void sayGoodNight(){
		GetComponent<audioCommon>().sayGoodNight();
	}

	// Sent by HomeTrigger when auto-play is stopped: the pending sleep and return are dropped.
	void CancelOnTriggerBack(){
		CancelInvoke("onTriggerLight");
		CancelInvoke("onTriggerBack");
	}

	// Setting loads behind the TurnDark fade and switches in 2.1 s later.
	void onTriggerBack(){
		// Already leaving: a second load would queue behind the held one and stall.
		if(m_async != null) return;
		GameObject.Find("DarkObj").SendMessage("TurnDark");
		m_async = Application.LoadLevelAsync("Setting");
		m_async.allowSceneActivation = false;
		Invoke("LoadSetting", 2.1f);
		if(J_MENU_Control.isautoplay){
			GameObject.Find("goPlaceHome").SendMessage("CloseSTopBtnAsyn");
		}
		I_Intro_SceneSelection.IsSetting = true;
	}

	void LoadSetting(){
		m_async.allowSceneActivation = true;
	}
}

/*
 * Runs the outro. LoadEndingAudio picks a clip by language code and plays it. It then schedules
 * ToDark at 7 seconds and LoadEndingScene at 9 seconds, so the screen starts darkening two seconds
 * before the setting objects are destroyed and an ending scene is added. CancelLoadEnding clears
 * both pending calls. darkObj, settingObj and settingCamera must be assigned; snowObj is used only
 * in snowfall mode.
 */
using UnityEngine;
public class I_Intro_End : MonoBehaviour {
	
	public GameObject settingCamera;
	public GameObject settingObj;
	public GameObject darkObj;
	public GameObject snowObj;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//loading audio
	void LoadEndingAudio(){
		// A code that matches no case leaves audio.clip unchanged, so whatever clip was already
		// set is played.
		switch(J_MENUPlay.getLangSays()){
		case "CH":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_CH_FINAL") as AudioClip;
			break;
		case "DE":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_DE_FINAL") as AudioClip;
			break;
		case "ES":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_ES_FINAL") as AudioClip;
			break;
		case "FR":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_FR_FINAL") as AudioClip;
			break;
		case "IT":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_IT_FINAL") as AudioClip;
			break;
		case "JP":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_JP_FINAL") as AudioClip;
			break;
		case "KO":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_KO_FINAL") as AudioClip;
			break;
		case "NL":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_NL_FINAL") as AudioClip;
			break;
		case "NO":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_NO_FINAL") as AudioClip;
			break;
		case "PT":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_PT_FINAL") as AudioClip;
			break;
		case "RU":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_RU_FINAL") as AudioClip;
			break;
		case "SE":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_SE_FINAL") as AudioClip;
			break;
		case "TR":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_TR_FINAL") as AudioClip;
			break;
		case "UK":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_UK_FINAL") as AudioClip;
			break;
		case "US":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_US_FINAL") as AudioClip;
			break;
		case "ZH":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_ZH_FINAL") as AudioClip;
			break;
		case "TW":
			audio.clip = Resources.Load("Setting_EndingAudio/OUTRO_TW_FINAL") as AudioClip;
			break;
		}
		PlayEndingAudio();
		// The order of the calls here does not matter; only the delays do. The 2-second gap
		// matches the 2-second fade TurnDark uses for most targets.
		Invoke("LoadEndingScene",9);
		Invoke("ToDark",7f);
	}
	
	void CancelLoadEnding(){
		// The scene load and a pending ToDark are cancelled.
		if(IsInvoking("LoadEndingScene")){
			CancelInvoke("LoadEndingScene");	
		}
		CancelInvoke("ToDark");
	}
	
	void ToDark(){
		darkObj.SendMessage("TurnDark");	
	}
	
	void PlayEndingAudio(){
		audio.Play();	
	}
	
	void LoadEndingScene(){
		if(J_MENU_Control.snowState == J_MENU_Control.Snow.Snowfall){
			// In snowfall mode the snow object is sent Delete before the scene is swapped.
			snowObj.SendMessage("Delete");
		}
		
		// The camera stays alive: depth -2 makes it render before cameras with a higher depth, and
		// it is tagged Finish.
		settingCamera.camera.depth = -2f;
		settingCamera.tag = "Finish";
		Destroy(darkObj);
		Destroy(settingObj);
		Destroy(GameObject.Find("SnowRoot"));
		//雪模式
		if (J_MENU_Control.snowState == J_MENU_Control.Snow.Normal){
			// Normal adds Ending; any other snow state, Snowfall included, adds EndingSnow.
			Application.LoadLevelAdditive("Ending");
		}else{
			Application.LoadLevelAdditive("EndingSnow");
		}
	}
}

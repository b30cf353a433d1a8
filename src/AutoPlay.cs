/*
 * Runs the intro scene's autoplay controls. When autoplay is on, it shows the stop and settings
 * buttons and schedules IntroAnimalScene, which picks the next queued scene and asks the camera to
 * play it. Otherwise it only opens the touch area. To cancel autoplay, a press must begin and end
 * on the stop button.
 */
using UnityEngine;

public class AutoPlay: MonoBehaviour {
	
	int randomnumber;
	int scenenum;
	GameObject stopautoplaybtnset;
	GameObject settingBtn;
	GameObject StopActive;
	GameObject stopbtntarget;
	
	
	void Start () {
		stopautoplaybtnset = GameObject.Find("StopAutoPlayPos");
		if(!J_MENU_Control.isautoplay){
			Invoke("OpenTouchArea",0.5f);
		}else{
			Invoke("IntroAnimalScene",3.0f);
			Invoke("DelayFind",0.3f);
		}
		
	}
	void OpenTouchArea(){
		if(!I_Intro_OpenCollider.isendding){
			GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(true);
		}
	}
	void DelayFind(){
		if(!I_Intro_OpenCollider.isendding){
			GameObject.Find("Main Camera").SendMessage("ShowStopButton");
		}
		SettingBtn ();
	}
	
	void SettingBtn(){
		settingBtn = GameObject.Find("buttonInSetting");
		if(settingBtn){
			settingBtn.SetActive(true);
			iTween.FadeTo(settingBtn, iTween.Hash("alpha", 1f, "time", 0.5f,"easetype",iTween.EaseType.linear));
		}else{
		}
	}
	
	/// <summary>
	/// Set when a press starts on the stop button and cleared on every release, so dragging onto
	/// the button does not count.
	/// </summary>
	bool hitStopBtn;
	
	void Update () {
		
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				if(hit.collider.name.Contains("Stop_Root")) {
					hitStopBtn=true;
				}
			}
		}
		if(Input.GetMouseButtonUp(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				if(hit.collider.name.Contains("Stop_Root") && hitStopBtn) {
					CancelAutoPlay();
					J_MENU_Control.isautoplay = false;
					I_Intro_PanEvent.first = true;
					stopautoplaybtnset.SetActive(false);
					GameObject.Find("Main Camera").SendMessage("OpenCollider");
				}
			}
			hitStopBtn=false;
		}
		
		
	}
	
	void CancelAutoPlay(){
		if(IsInvoking("IntroAnimalScene")){
			CancelInvoke("IntroAnimalScene");
		}
	}
	void IntroAnimalScene(){
		
		// Proceeds only in autoplay, after a visit to Setting, and with scenes still queued, and
		// the first queued number becomes the chosen scene.
		if(J_MENU_Control.isautoplay && I_Intro_SceneSelection.IsSetting && !I_Intro_PanEvent.first && I_Intro_PanEvent.newnum.Count > 0)
		{
			I_Intro_SceneSelection.Scenenum = I_Intro_PanEvent.newnum[0];
			
			Invoke("AutoIntroScene",2f);
			
			// The call just scheduled is pending at this point, so the settings button's collider
			// is switched off for the two-second wait.
			if(IsInvoking("AutoIntroScene")){
				if(settingBtn){
					settingBtn.collider.enabled =false;
				}
				
			}
			GameObject.Find("Deletescene").SendMessage("DeleteLoaded");
		}else{
		}
	}
	
	void ResumeAutoplaySecond(){
		Invoke("IntroAnimalScene", 2f);
	}
	
	void AutoIntroScene(){
		GameObject.Find("Main Camera").SendMessage("AutoPlayAnimal");
	}
	
}

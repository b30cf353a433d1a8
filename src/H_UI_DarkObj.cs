/*
 * Drives a full-screen darkening object's alpha with iTween. On Start it turns black and then
 * brightens, except for the two setting objects named in Start. The darkening methods are reached
 * by message, as I_Intro_End does with TurnDark. Completion callbacks go to target, which defaults
 * to this object and can be switched to StartEnding.
 */
using UnityEngine;

public class H_UI_DarkObj : MonoBehaviour {

	public GameObject target;

	// Use this for initialization
	void Start () {
	
		if(target == null){
			target = this.gameObject;
		}

		if (this.gameObject.name != "DarkObjForSetting" && this.gameObject.name != "DarkObjToMenu"){
			// The Color(r,g,b) constructor sets alpha to 1, so the object starts fully black
			// before TurnBright fades alpha to 0.
			this.renderer.material.color = new Color(0,0,0);
			TurnBright();
		}
		else{
			//setting to Menu darkObj
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// 变暗
	void TurnDarkHalf(){
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0.3, "time" , 1 , "easetype" , iTween.EaseType.easeInOutQuad, "oncomplete", "FinishFadeToDark", "oncompletetarget", target));
	}
	
	// 变暗回setting的昏暗场景
	void TurnDarkToMenu(){
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time" , 1 , "easetype" , iTween.EaseType.easeInQuart, "oncomplete", "SettingToMenu", "oncompletetarget", this.gameObject));
	}
	
	// 进入ending
	void TurnDark(){
		if (target.name == "Ending_owl_01"){
			// For the Ending_owl_01 target the time is 0, so the screen goes dark at once instead
			// of over two seconds.
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time" , 0 , "easetype" , iTween.EaseType.easeInQuart, "oncomplete", "FinishFadeToDark", "oncompletetarget", target));
		}else{
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time" , 2 , "easetype" , iTween.EaseType.easeInQuart, "oncomplete", "FinishFadeToDark", "oncompletetarget", target));
		}
	}
	
	// gameoever面板返回setting，变亮
	void TurnBright(){
		if(this.gameObject.name == "DarkObjTryAgain(Clone)"){
			// The TryAgain clone waits 3 seconds and then brightens over 0.5 seconds; every other
			// object brightens over 2 seconds with no delay.
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 0.5f , "delay", 3, "easetype" , iTween.EaseType.easeOutQuart, "oncomplete", "FinishFadeToBright", "oncompletetarget", target));
		}else{
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 2 , "easetype" , iTween.EaseType.easeOutQuart, "oncomplete", "FinishFadeToBright", "oncompletetarget", target));
		}
	}
	
	void SettingToMenu(){
		GameObject goCenterPos = GameObject.Find("CenterPosInSetting");
		
		// CenterPosInSetting must exist in the scene; only its first child gets BackToMEnu, and
		// with no children nothing is sent.
		if(goCenterPos.transform.childCount > 0){
			goCenterPos.transform.GetChild(0).gameObject.SendMessage("BackToMEnu");
		}
	}
	

	void SetTargetAsEnding(){
		// Tweens on the current target are stopped before it is replaced.
		iTween.Stop(target);
		target = GameObject.Find("StartEnding");
	}
	
	void FinishFadeToDark(){
		//明显够黑的时候开始制作
		if(this.gameObject.name == "DarkObjTryAgain(Clone)"){	
			Application.LoadLevelAsync("Menu");
			setupBGMusic.Play();
		}
	}
	
	void FinishFadeToBright(){
	}
}

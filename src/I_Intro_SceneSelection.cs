using UnityEngine;

/// <summary>
/// On the intro and Setting scenes' Main Camera: the scene chosen, and the flags the animal scenes
/// and the pause panel share.
/// </summary>
public class I_Intro_SceneSelection : MonoBehaviour {
	public static bool IsSetting = false;
	public static int Scenenum = 0;
	public static bool Isdeviceback = false;
	public static bool Ispause = false;

	// The scenes of Scenenum's numbers (I_Intro_PanEvent.newnum's in auto-play) and the houses'
	// colliders that choose them; the stop button shown in StopAutoPlayPos. The pause panel,
	// opened during auto-play, hands back to the resumes below.
	static string[] s_sceneNames = {"", "Bear", "Snake", "Elephant", "Flea", "Lion", "Rabbit", "Seal", "Monkey", "Pig", "Fish"};
	static string[] s_houseNames = {"", "goBear", "goSnake", "goElephant", "goFeal", "goLion", "goRabbit", "goSeal", "goMonkey", "goPig", "goFish"};
	GameObject m_goStop;

	// Sent by FadeOutSkipIntro: the first animal of newnum is taken, and loaded 2 s later.
	void AutoPlayScene(){
		Scenenum = I_Intro_PanEvent.newnum[0];
		GameObject.Find("Deletescene").SendMessage("DeleteLoaded");
		Invoke("AutoPlayAnimal", 2f);
	}
	// Nothing loads once auto-play is stopped or the ending has begun. Clearing first ends the
	// intro's pass, so back in Setting AutoPlay takes the next number and a pause resumes through
	// ResumeAutoplaySecond.
	void AutoPlayAnimal(){
		if(!J_MENU_Control.isautoplay || I_Intro_OpenCollider.isendding){
			return;
		}
		I_Intro_PanEvent.first = false;
		Application.LoadLevelAsync(s_sceneNames[Scenenum]);
	}
	// The localized Stop_Root, English when the language has none.
	void ShowStopButton(){
		Object objStop = Resources.Load("Prefabs/" + J_MENUPlay.getLangWords().ToUpper() + "_Stop_Root");
		if(objStop == null){
			objStop = Resources.Load("Prefabs/EN_Stop_Root");
		}
		m_goStop = (GameObject)Instantiate(objStop);
		m_goStop.transform.parent = GameObject.Find("StopAutoPlayPos").transform;
		m_goStop.transform.localPosition = Vector3.zero;
	}
	// Stopped in Setting: the houses take taps again.
	void OpenCollider(){
		GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(true);
	}
	// Stopped before the intro's end: the skip button comes back, the reverse of its FadeOut.
	void ShowSkipButton(){
		GameObject goSkip = GameObject.Find("SkipButtonMessage");
		goSkip.collider.enabled = true;
		iTween.FadeTo(goSkip.GetComponent<I_Intro_SkipButton>().button, iTween.Hash("alpha", 1f, "time", 1f, "easetype", iTween.EaseType.linear));
	}
	// Stopped after the intro's end: the first animal is not loaded.
	void CancelFitstIntroFunction(){
		CancelInvoke("AutoPlayAnimal");
	}
	// Resumed while the intro's first animal waits.
	void ResumeAutoPlay(){
		Invoke("AutoPlayAnimal", 2f);
	}
	// Resumed: the stop button shows and takes taps again.
	void ReopenPauseStopBtn(){
		if(m_goStop){
			m_goStop.SetActive(true);
			m_goStop.collider.enabled = true;
		}
	}

	// A tap on a house opens its animal. Pause panel: a tap on the settings button opens it, and
	// so does the back key once Isdeviceback is set, unless paused or in the ending (TouchArea is
	// gone then); ResetButtonSettingState (sent by the panel's resume) re-arms the button.
	bool m_bSettingOpen;
	void Update(){
		string strUp = TouchContrl.SingleTouchCtrl().UpColliderName();
		int iHouse = System.Array.IndexOf(s_houseNames, strUp);
		if(iHouse > 0){
			Scenenum = iHouse;
			Application.LoadLevelAsync(s_sceneNames[Scenenum]);
		}
		if(!m_bSettingOpen && (strUp == "buttonInSetting" || Isdeviceback && !Ispause && !I_Intro_OpenCollider.isendding && Input.GetKeyDown(KeyCode.Escape))){
			m_bSettingOpen = Ispause = true;
			GameObject goPanel = (GameObject)Instantiate(Resources.Load("Prefabs/PausePanel"));
			goPanel.transform.parent = GameObject.Find("CenterPosInSetting").transform;
			goPanel.transform.localPosition = Vector3.zero;
			GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(false);
			GameObject.Find("DarkObjForSetting").SendMessage("TurnDarkHalf");
			// During auto-play the pending step waits and the stop button hides; the panel's
			// resume brings both back.
			if(J_MENU_Control.isautoplay){
				CancelInvoke("AutoPlayAnimal");
				GameObject goAuto = GameObject.Find("AutoPlay");
				if(goAuto){
					goAuto.SendMessage("CancelAutoPlay");
				}
				if(m_goStop){
					m_goStop.SetActive(false);
				}
			}
		}
	}
	void ResetButtonSettingState(){
		m_bSettingOpen = Ispause = false;
	}
}

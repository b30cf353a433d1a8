using UnityEngine;

/// <summary>
/// On the intro and Setting scenes' Main Camera: the scene chosen, and the flags the animal scenes
/// and the pause panel share.
/// </summary>
public class I_Intro_SceneSelection : MonoBehaviour {
	public static bool IsSetting = false;
	public static int Scenenum = 0;
	public static bool Isdeviceback = true;
	public static bool Ispause = false;

	// Pause panel: a tap on the settings button opens it; ResetButtonSettingState (sent by the
	// panel's resume) re-arms the button.
	bool m_bSettingOpen;
	void Update(){
		if(!m_bSettingOpen && TouchContrl.SingleTouchCtrl().UpColliderName() == "buttonInSetting"){
			m_bSettingOpen = Ispause = true;
			GameObject goPanel = (GameObject)Instantiate(Resources.Load("Prefabs/PausePanel"));
			goPanel.transform.parent = GameObject.Find("CenterPosInSetting").transform;
			goPanel.transform.localPosition = Vector3.zero;
			GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(false);
			GameObject.Find("DarkObjForSetting").SendMessage("TurnDarkHalf");
		}
	}
	void ResetButtonSettingState(){
		m_bSettingOpen = Ispause = false;
	}
}

/*
 * Runs the home and back controls of an animal scene and the move to the "Setting" scene. Start
 * picks one of two modes from J_MENU_Control.isautoplay: a localized stop button during autoplay,
 * or the "4:3" home group with its up/down arrows. Update polls TouchContrl each frame. Pressing
 * stop cancels autoplay and brings back the home group. Releasing on the down arrow, or pressing
 * Escape/F1, darkens the screen, adds a collider in front of the camera and preloads "Setting",
 * which is allowed to activate 2.1 seconds later.
 */
using UnityEngine;
public class HomeTrigger : MonoBehaviour {
	private  GameObject m_go4b3 ;
	private GameObject m_goArrowUp;
	private GameObject m_goArrowDown ;
	private AsyncOperation async;
	/// <summary>
	/// Assigned in the Inspector; when set, ToCloseAudio sends it "onLoadNextScene" during the
	/// arrow-driven transition.
	/// </summary>
	public GameObject m_goNotifyLoadNext;
	private Transform StopButton4To3;
	private GameObject stopButton;
	private GameObject stopBtn;
	private GameObject stopBtn_active;

	/// <summary>
	/// Screen aspect ratio, cached once in Start; every button x position below is a linear
	/// function of it.
	/// </summary>
	private float widthByHeight;
	private float touchA;
	private float touchB;

	/// <summary>
	/// Stays true until one transition has started; both the arrow path and the back-key path clear
	/// it, so later back presses are ignored.
	/// </summary>
	private bool isdeviceback=true;
	void  Start  (){
		widthByHeight = (float)Screen.width / Screen.height;
		// The group is found before it is hidden, because GameObject.Find only returns active
		// objects and would miss it afterwards.
		m_go4b3 = GameObject.Find("4:3");
		m_go4b3.SetActive(false);

		if(J_MENU_Control.isautoplay)
		{
			// Must be assigned before ShowStopButton, because StopButtonPos parents the new button
			// under this transform.
			StopButton4To3 = GameObject.Find("StopButton4To3").transform;
			ShowStopButton();
		}
		else
		{
			StartHomeButton();
		}	

	}
	void Update () {


		// The arrow fields are assigned only in StartHomeButton, which runs from Start outside
		// autoplay or after the stop button is pressed.
		string colliderName = TouchContrl.SingleTouchCtrl().ColliderName ();
				if (colliderName != null) {
						if (J_MENU_Control.isautoplay) {
								// Stopping restores the home group, hides the stop button, clears
								// the global autoplay flag and tells the scene's animal object to
								// cancel, in that order.
								if (colliderName.Contains ("Stop_Root")) {

										StartHomeButton ();
										stopButton.SetActive (false);
										J_MENU_Control.isautoplay = false;
										CancelAutoPlayFun ();
								}
						}
						// Pressing the up arrow only swaps which arrow is shown; the transition
						// waits for a release over the down arrow.
						if (colliderName == "arrow_up_arrow_up") {
								m_goArrowUp.SetActive (false);
								m_goArrowDown.SetActive (true);
						}
				}
		string upColliderName = TouchContrl.SingleTouchCtrl().UpColliderName ();
		if (upColliderName == "arrow_down_arrow_down") {
			m_goArrowUp.SetActive (true);
			m_goArrowDown.SetActive (false);
			isdeviceback=false;
			AddColliderWall();
			GameObject.Find ("DarkObj").SendMessage ("TurnDark");
			Invoke ("ToCloseAudio", 1f);
			// allowSceneActivation is set to false right away, so the scene loads in the
			// background but stays hidden until LoadSetting runs. Its 2.1 s delay comes after the
			// 1 s audio notice.
			async = Application.LoadLevelAsync ("Setting");
			async.allowSceneActivation = false;
			Invoke ("LoadSetting", 2.1f);
		}
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.F1)) {
			if (!J_MENU_Control.isautoplay) {
				if(isdeviceback)
				{
					isdeviceback=false;
								// Turning off both arrow colliders stops the touch path from
								// starting a second load once the back key has started one.
								m_goArrowUp.collider.enabled = false;
								m_goArrowDown.collider.enabled = false;
								onTriggerBack ();

								AddColliderWall();
				}


						}
				}

}
	/// <summary>
	/// Darkens the screen and holds "Setting" until the delayed LoadSetting, like the arrow path
	/// but without the audio notice. It also sets I_Intro_SceneSelection.IsSetting.
	/// </summary>
	void onTriggerBack(){
		GameObject.Find ("DarkObj").SendMessage ("TurnDark");
		async = Application.LoadLevelAsync ("Setting");
		async.allowSceneActivation = false;
		Invoke ("LoadSetting", 2.1f);
		I_Intro_SceneSelection.IsSetting = true;
	}
	/// <summary>
	/// Maps the loaded scene name to that scene's animal object and sends it "CancelOnTriggerBack".
	/// A scene outside both chains gets no message. The named object must exist in its scene,
	/// because Find's result is used directly.
	/// </summary>
	void CancelAutoPlayFun(){
		if (Application.loadedLevelName == "Seal") {
			GameObject.Find("Seal_an_01").SendMessage("CancelOnTriggerBack");
		}
		else if (Application.loadedLevelName == "Pig") {
			GameObject.Find("piggy_ani").SendMessage("CancelOnTriggerBack");
		}else if (Application.loadedLevelName == "Monkey") {
			GameObject.Find("monkey_ani").SendMessage("CancelOnTriggerBack");
		}else if (Application.loadedLevelName == "Fish") {
			GameObject.Find("ClownFishExport_an01").SendMessage("CancelOnTriggerBack");
		}	else if (Application.loadedLevelName == "Bear") {
			GameObject.Find("Bear_fbxExport").SendMessage("CancelOnTriggerBack");
		}	
		if (Application.loadedLevelName == "Snake") {
			GameObject.Find ("Snake").SendMessage ("CancelOnTriggerBack");
		} else if (Application.loadedLevelName == "Lion") {
			GameObject.Find ("Lion_aniFbx01").SendMessage ("CancelOnTriggerBack");
		} else if (Application.loadedLevelName == "Flea") {
			GameObject.Find ("flea_an01").SendMessage ("CancelOnTriggerBack");
		} else if (Application.loadedLevelName == "Elephant") {
			GameObject.Find ("Elephant_ElephantAni_export").SendMessage ("CancelOnTriggerBack");
		} else if (Application.loadedLevelName == "Rabbit") {
			GameObject.Find ("Rabbit_fbxExport").SendMessage ("CancelOnTriggerBack");
		}
	}
	/// <summary>
	/// Loads a stop-button prefab by language code, e.g. "fr" loads Prefabs/FR_Stop_Root. Any code
	/// not listed falls back to the EN prefab, the same as "en".
	/// </summary>
	void ShowStopButton(){

		if( J_MENUPlay.getLangWords( ) == "de" )
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/DE_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "es")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/ES_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "fr")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/FR_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "it")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/IT_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "jp")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/JP_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "ko")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/KO_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "nl")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/NL_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "no")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/NO_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "pt")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/PT_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "ru")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/RU_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "se")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/SE_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "tr")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/TR_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "en")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/EN_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "zh")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/ZH_Stop_Root") );
		}
		else if(J_MENUPlay.getLangWords() == "tw")
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/TW_Stop_Root") );
		}
		else
		{
			stopButton = (GameObject)Instantiate( Resources.Load("Prefabs/EN_Stop_Root") );
		}
		StopButtonPos();
	}
	/// <summary>
	/// Disables clicks on the stop button if one was created; does nothing in the home-button mode.
	/// </summary>
	void CloseSTopBtnAsyn(){
		if (stopButton) {
			stopButton.collider.enabled=false;
		}
	}
	/// <summary>
	/// Sets a per-scene local position under StopButton4To3 and then adds to the prefab's scale.
	/// For example, in Monkey at aspect 1.5, x = 1.5 × -6.14865 - 13.12385 ≈ -22.35, y = 3.4, z =
	/// 9.
	/// </summary>
	void StopButtonPos(){
		if (stopButton) {
			stopButton.transform.parent = StopButton4To3.transform;
			if(Application.loadedLevelName=="Monkey"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -( 6.14865f ) - 13.12385f , 3.4f, 9);
			}
			if(Application.loadedLevelName=="Pig"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -6.08108f - 12.7439f, 3.08f, 9);
			}
			if(Application.loadedLevelName=="Snake"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -(5.76577f) - 9.01423f, 0.92f, 9);
			}
			if(Application.loadedLevelName=="Rabbit"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -(6.4752f) - 9.54853f , 1.11f, 9);
			}
			if(Application.loadedLevelName=="Lion"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -(6.306306f) - 9.79369f , 0.95f, 9);
			}
			if(Application.loadedLevelName=="Flea"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -(6.306306f) - 9.79369f, 1.1f, 9);
			}
			if(Application.loadedLevelName=="Fish"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -(6.126126f) - 12.683874f , 3.05f, 9);
			}
			if(Application.loadedLevelName=="Elephant"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -(6.48649f) - 9.523513f, 1.05f, 9);
			}
			if(Application.loadedLevelName=="Bear"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -(5.78829f) - 6.23421f , 0.8f, 9);
			}
			if(Application.loadedLevelName=="Seal"){
				stopButton.transform.localPosition = new Vector3 (widthByHeight * -(6.396396f) - 9.6336f , 1.08f, 9);
			}

				// Narrow screens (aspect below 1.4, e.g. 4:3 ≈ 1.33) get the larger increase: Pig,
				// Snake, Monkey, Fish and Bear get +0.26, and the other five scenes get +0.45.
				// Wider screens get +0.18 and +0.38.
				if (widthByHeight <1.4f) {
					if (Application.loadedLevelName == "Pig" || Application.loadedLevelName == "Snake"
							|| Application.loadedLevelName == "Monkey" || Application.loadedLevelName == "Fish"
							|| Application.loadedLevelName == "Bear"
							) {
						stopButton.transform.localScale += new Vector3 (0.26f, 0.26f, 0.26f);
					} else if (Application.loadedLevelName == "Lion" || Application.loadedLevelName == "Elephant"
							|| Application.loadedLevelName == "Rabbit" || Application.loadedLevelName == "Seal"
							|| Application.loadedLevelName == "Flea"
							) {
						stopButton.transform.localScale += new Vector3 (0.45f, 0.45f, 0.45f);
					}
				} else {
					if (Application.loadedLevelName == "Pig" || Application.loadedLevelName == "Snake"
							|| Application.loadedLevelName == "Monkey" || Application.loadedLevelName == "Fish"
							|| Application.loadedLevelName == "Bear"
							) {
						stopButton.transform.localScale += new Vector3 (0.18f, 0.18f, 0.18f);
					} else if (Application.loadedLevelName == "Lion" || Application.loadedLevelName == "Elephant"
							|| Application.loadedLevelName == "Rabbit" || Application.loadedLevelName == "Seal"
							|| Application.loadedLevelName == "Flea") {
						stopButton.transform.localScale += new Vector3 (0.38f, 0.38f, 0.38f);
					}
				}
			// Phones get a further increase on top of the aspect step, so Pig at 4:3 on a phone
			// ends up 0.26 + 0.05 = 0.31 larger on each axis. Lion and Flea are in the smaller
			// +0.05 group here, unlike the split above.
			if (RR_ScreenState.GetDeviceType () == RR_ScreenState.EDeviceType.Phone) {
				if (Application.loadedLevelName == "Pig" || Application.loadedLevelName == "Snake"
						|| Application.loadedLevelName == "Monkey" || Application.loadedLevelName == "Fish"
						|| Application.loadedLevelName == "Bear"
						|| Application.loadedLevelName == "Lion" || Application.loadedLevelName == "Flea"
						) {
					// A scene not named in any list keeps the prefab's own scale and position.
					stopButton.transform.localScale += new Vector3 (0.05f, 0.05f, 0.05f);
				} else if (Application.loadedLevelName == "Elephant" || Application.loadedLevelName == "Rabbit"
						|| Application.loadedLevelName == "Seal"
						) {
					stopButton.transform.localScale += new Vector3 (0.13f, 0.13f, 0.13f);
				}

				}
		}
	}
	/// <summary>
	/// Shows the home group and places it per scene. For example, in Snake at aspect 1.5, x = 1.5 ×
	/// -7.5 + 9.0375 = -2.2125, and z is 10, where the others use 9. The arrows are found only
	/// after the group is active, and the down arrow starts hidden.
	/// </summary>
	void StartHomeButton()
	{
		m_go4b3.SetActive(true);

		if( Application.loadedLevelName == "Monkey" )
		{
			m_go4b3.transform.localPosition = new Vector3 (widthByHeight * -(9.391892f) + 0.089392f, 4.55f, 9);
		}

		if( Application.loadedLevelName =="Pig" || Application.loadedLevelName =="Fish" )
	    {
			m_go4b3.transform.localPosition =new Vector3(widthByHeight * -( 9.45946f) + 0.90946f,
			                                             4.1f,9);
	    }		
		if( Application.loadedLevelName =="Snake" )
		{
			m_go4b3.transform.localPosition =new Vector3(widthByHeight * -( 7.5f ) + 9.0375f,
			                                             0.6f,10);
		}
		if( Application.loadedLevelName =="Rabbit" )
		{
			m_go4b3.transform.localPosition =new Vector3(widthByHeight * -( 9.97748f ) + 
			                                             5.349978f ,1.05f,9);
		}
		if( Application.loadedLevelName =="Lion" )
		{
			m_go4b3.transform.localPosition =new Vector3(widthByHeight * -( 9.97748f ) + 
			                                             5.379978f ,0.88f,9);
		}
		if( Application.loadedLevelName == "Flea" || Application.loadedLevelName == "Seal" || Application.loadedLevelName == "Elephant" )
		{
			m_go4b3.transform.localPosition =new Vector3(widthByHeight * -( 9.97748f ) + 
			                                             5.349978f ,1.05f,9);
		}
		if( Application.loadedLevelName =="Bear" )
		{
			m_go4b3.transform.localPosition =new Vector3(widthByHeight * -(7.5901f ) + 
			                                             12.59759f ,0.55f,9);
		}

		m_goArrowUp = GameObject.Find ("arrow_up_arrow_up");
		m_goArrowDown = GameObject.Find ("arrow_down_arrow_down");
		m_goArrowDown.SetActive (false);
	}
	/// <summary>
	/// Called by Invoke 1 s after the arrow release; skipped when no target is assigned.
	/// </summary>
	void ToCloseAudio(){
		if (m_goNotifyLoadNext) {
			m_goNotifyLoadNext.SendMessage ("onLoadNextScene");
		}
	}
	/// <summary>
	/// Lets the preloaded "Setting" scene activate; it relies on async having been set by the call
	/// that scheduled it.
	/// </summary>
	void LoadSetting(){
		async.allowSceneActivation = true;
	}
	void FinishFadeToBright()
	{
	}
	/// <summary>
	/// Creates a BGCollider instance as a child of the main camera, one unit in front of it, so it
	/// follows the camera during the fade.
	/// </summary>
	void AddColliderWall(){

		GameObject go=(GameObject)Instantiate(Resources.Load("Prefabs/BGCollider"));
		go.transform.parent=Camera.main.transform;
		go.transform.localPosition=new Vector3(0,0,1);
	}
}

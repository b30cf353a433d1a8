/*
 * Waits for a restart request on the try-again screen. The request can come from Escape or P, or
 * from pressing and then releasing on an object whose name contains "playagain". Both paths clear
 * the intro, autoplay and ending static flags, switch every animal's light back on and send
 * TurnDark to the overlay clone. Start first unloads unused assets and forces a garbage
 * collection.
 */
using UnityEngine;

public class K_Ending_TryAgain : MonoBehaviour {
	
	private Ray ray;
	private RaycastHit hit;
    private bool hitButton;
    public Renderer buttonActive;
	bool Isdeviceback=true;
	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets();
		System.GC.Collect();		 
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
		{
			GameObject sceneFadeObjEnding = GameObject.Find("DarkObjTryAgain(Clone)");
			if (sceneFadeObjEnding)
			{
				// The key path acts only while the overlay's alpha is exactly 0 and
				// "ButtonFadeObj" exists. It disables the collider on that object's grandparent.
				if (sceneFadeObjEnding.renderer.material.color.a == 0)
				{
					GameObject btnStop = GameObject.Find ("ButtonFadeObj");
					if(btnStop)
					{
						btnStop.transform.parent.parent.collider.enabled=false;
						I_Intro_PanEvent.Isendintro=false;
						J_MENU_Control.isautoplay=false;
						I_Intro_OpenCollider.isendding=false;
						LightsOn();
						GameObject.Find ("DarkObjTryAgain(Clone)").SendMessage("TurnDark");
					}
				}
			}
		}

		
		// hitButton remembers a press that started on the button. If the release lands elsewhere,
		// the highlight and the flag are cleared and there is no restart. While UpColliderName
		// returns null, both stay as they are.
		string objName=TouchContrl.SingleTouchCtrl().ColliderName();
		if (objName!=null && objName.Contains("playagain"))
		{
			hitButton = true;
            buttonActive.enabled = true;
			
		}
		
		string upName = TouchContrl.SingleTouchCtrl().UpColliderName();
		
		if (upName!=null&&hitButton == true&&upName.Contains("playagain"))
		{
			
			// Turning off the released button's collider keeps a later release from starting the
			// restart a second time.
			GameObject.Find(upName).GetComponent<Collider>().enabled=false;
			I_Intro_PanEvent.Isendintro=false;
			J_MENU_Control.isautoplay=false;
			I_Intro_OpenCollider.isendding=false;
			LightsOn();

			GameObject.Find ("DarkObjTryAgain(Clone)").SendMessage("TurnDark");
            buttonActive.enabled = false;
			hitButton=false;
		}
		else if (upName!=null)
		{
            buttonActive.enabled = false;
			hitButton=false;
		}
	}

	// A new night: every animal's light is on again.
	static void LightsOn(){
		// Ten animal classes are reset here, each through its static s_estatusLight.
		A_BEARPlay.s_estatusLight=B_SNAKEPlay.s_estatusLight=C_ELEPHANTPlay.s_estatusLight=D_FLEAPlay.s_estatusLight=E_LIONPLay.s_estatusLight=ELightStatus.On;
		F_RABBITPlay.s_estatusLight=G_SEALPlay.s_estatusLight=M_MonkeyPlay.s_estatusLight=N_PigPlay.s_estatusLight=O_FishPlay.s_estatusLight=ELightStatus.On;
	}
}

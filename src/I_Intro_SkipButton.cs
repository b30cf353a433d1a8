/*
 * Runs the intro's skip and stop-autoplay buttons as press-then-release controls. Update arms a
 * flag and swaps visuals when a touch goes down on a collider whose name holds "Skip" or
 * "Stop_Root". It acts only if the release lands on the same kind of collider. The skip release,
 * DestroyIntroButton and the autoplay timer from Start each set
 * I_Intro_SceneSelection.Isdeviceback after a delay.
 */
using UnityEngine;

public class I_Intro_SkipButton : MonoBehaviour 
{
	private Ray ray; 
	private RaycastHit hit; 
	
	public GameObject button;
	
	public Renderer activeButton;
	private GameObject skipbtn;
	private GameObject stopautoplaybtn;
	private GameObject stopbtn;
	
	public static GameObject stopautoplay;
	private bool hitSkipBtn;
	private bool hitstopBtn;

	
	void Awake()
	{
		// Hidden in Awake, so the highlight is off before any Start or touch handling.
		skipbtn = GameObject.Find("SkipButton");
		if(skipbtn)skipbtn.SetActive(false);
	}
	
	// Use this for initialization
	void Start () 
	{	
		stopautoplay = GameObject.Find("StopAutoPlayPos");
		
		stopbtn = GameObject.Find("StopButton");
		stopautoplaybtn = GameObject.Find("StopButtonActive");
		if(stopautoplaybtn)stopautoplaybtn.SetActive(false);
		if(stopbtn)stopbtn.SetActive(true);
		
		if(J_MENU_Control.isautoplay)
		{
			Invoke("SetTrue",44);
		}
	}
	
	void SetTrue()
	{
		I_Intro_SceneSelection.Isdeviceback = true;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(Application.loadedLevelName == "I_INTRO")
		{
			string name = TouchContrl.SingleTouchCtrl().ColliderName();
			
			if(name!=null)
			{
				if(name.Contains("Skip"))
				{
					skipbtn.SetActive(true);
					hitSkipBtn = true;
				}
				else if(name.Contains("Stop_Root"))
				{
					hitstopBtn = true;
					stopautoplaybtn.SetActive(true);
					stopbtn.SetActive(false);
				}
			}
			
			// A release over no collider gives null here, so armed flags and swapped visuals stay
			// until a later release lands on some collider.
			string upname = TouchContrl.SingleTouchCtrl().UpColliderName();
			if(upname != null)
			{
				if( upname.Contains("Skip"))
				{
					if(hitSkipBtn)
					{
						GameObject.Find("Intro_Fire_01").SendMessage("FireAudioFadeIn");
						GameObject.Find("Audio_Music").SendMessage("MusicFadeOut");
						GameObject.Find("Main Camera").SendMessage("PlayFinishIntro");
						GameObject.Find("PanSpeed").GetComponent<Animator>().Play("WindStop");
						
						hitSkipBtn = false;
						// Isdeviceback is set one second after the fades and the finish call are
						// sent.
						Invoke("BackFunctionStart",1);
					}
				}
				else if(upname.Contains("Stop_Root"))
				{
					
					if(hitstopBtn)
					{
						// Before the intro ends, stopping autoplay asks the camera to show the
						// skip button. After it ends, the camera cancels its first-intro call and
						// TouchArea's first child is enabled.
						if(!I_Intro_PanEvent.Isendintro)
						{
							ShowSkipBtn();
						}
						else
						{
							GameObject.Find("Main Camera").SendMessage("CancelFitstIntroFunction");
							GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(true);
						}
						
						J_MENU_Control.isautoplay = false;
						Destroy(stopautoplay,0.1f);
						hitstopBtn = false;
					}
				}
				
				// A flag still armed here means the release landed on another collider, so the
				// press is dropped and the normal visuals come back.
				if(hitstopBtn){
					stopautoplaybtn.SetActive(false);
					stopbtn.SetActive(true);
					hitstopBtn = false;
				}
				
				if(hitSkipBtn)
				{
					skipbtn.SetActive(false);
					hitSkipBtn = false;
				}
			}
		
		}
	}
	
	void BackFunctionStart()
	{
		I_Intro_SceneSelection.Isdeviceback = true;
	}
	
	void ShowSkipBtn()
	{
		GameObject.Find("Main Camera").SendMessage("ShowSkipButton");
	}
	
	public void DestroyIntroButton()
	{
		FadeOut();
		Invoke("BackFunctionStart",1);
	}
	
	public void DestroyStopButton()
	{
		Destroy(stopautoplay);
	}
	
	void FadeOut()
	{
		// The collider goes off first so the button takes no touches during the one-second fade;
		// DestroySelf then removes it.
		this.gameObject.collider.enabled = false;
		
		iTween.FadeTo(button,iTween.Hash("alpha",0,"time",1f,"easetype",
            			 iTween.EaseType.linear,"oncomplete","DestroySelf","oncompletetarget",this.gameObject));
		
    }
	 
	void DestroySelf()
	{
		Destroy(gameObject);
	}
}

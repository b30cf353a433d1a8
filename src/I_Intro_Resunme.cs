/*
 * Runs the pause panel's Menu and Resume buttons and the device back key. Update compares
 * touch-down and touch-up collider names, so a button acts only when it is both pressed and
 * released. Menu starts loading the Menu scene in the background, with activation held until
 * BackToMEnu. Resume, or Escape/Pause during a pause, restarts autoplay or re-enables touch and
 * closes the panel. Both paths first disable the panel's colliders and reset static flags shared
 * with the intro scripts.
 */
using UnityEngine;
using System;

public class I_Intro_Resunme : MonoBehaviour {

    public Renderer menu_ActiveButton;
    public Renderer resunme_ActiveButton;
    Ray ray;
    RaycastHit hit;
    bool hitMenuButton = false;
    bool hitResumeButton = false;
    /// <summary>
    /// Set on the Menu tap and used by BackToMEnu; null until Menu is chosen, in which case
    /// BackToMEnu does nothing.
    /// </summary>
    AsyncOperation asyn;
    private bool Isdeviceback = false;
    public static bool ismenued = false;

	// Use this for initialization
	void Start () {
        Isdeviceback = true;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // A name containing menu_ or resume_ turns on that button's highlight renderer and records
        // the press.
        string downtouch = TouchContrl.SingleTouchCtrl().ColliderName();
        if (downtouch != null)
        {
            if (downtouch.Contains("menu_"))
            {
                hitMenuButton = true;
                menu_ActiveButton.enabled = true;
            }
            else if (downtouch.Contains("resume_"))
            {
                hitResumeButton = true;
                resunme_ActiveButton.enabled = true;
            }
        }

        // A release acts only if the same kind of button saw the press; for example, pressing on
        // menu_ and releasing on resume_ does nothing. Both flags reset after any release.
        string uptouch = TouchContrl.SingleTouchCtrl().UpColliderName();
        if (uptouch != null)
        {
            if (uptouch.Contains("menu_"))
            {
                if (hitMenuButton)
                {
                    // GetChild throws when the index is missing, so this object needs at least two
                    // children; only their colliders are disabled.
                    if (transform.GetChild(0).collider != null)
                    {
                        transform.GetChild(0).collider.enabled = false;//remove cancel btn Collider
                    }

                    if (transform.GetChild(1).collider != null)
                    {
                        transform.GetChild(1).collider.enabled = false;//remove cancel btn Collider
                    }

                    ismenued = true;
                    AddColliderWall();
                    // uptouch is a collider name, so the released button's own collider is looked
                    // up by that name and turned off.
                    GameObject.Find(uptouch).GetComponent<Collider>().enabled = false;
                    // The animal touch area comes back after 0.5 s.
                    Invoke("OpenAnimalCollider", 0.5f);
                    GameObject.Find("DarkObjToMenu").SendMessage("TurnDarkToMenu");
                    // With allowSceneActivation false, Menu loads without switching; the switch
                    // happens only once BackToMEnu sets it true.
                    asyn = Application.LoadLevelAsync("Menu");
                    asyn.allowSceneActivation = false;
                    I_Intro_PanEvent.Isendintro = false;
                    I_Intro_SceneSelection.Isdeviceback = false;
                    I_Intro_SceneSelection.Ispause = false;
                    I_Intro_PanEvent.first = false;
                }
            }

            else if (uptouch.Contains("resume_"))
            {
                if (hitResumeButton)
                {
                    if (transform.GetChild(0).collider != null)
                    {
                        transform.GetChild(0).collider.enabled = false;//remove cancel btn Collider
                    }

                    if (transform.GetChild(1).collider != null)
                    {
                        transform.GetChild(1).collider.enabled = false;//remove cancel btn Collider
                    }

                    // first, set when the intro is skipped, chooses whether autoplay resumes
                    // through the main camera or through the AutoPlay object.
                    if (J_MENU_Control.isautoplay)
                    {
                        if (I_Intro_PanEvent.first)
                        {
                            GameObject.Find("Main Camera").SendMessage("ResumeAutoPlay");
                        }

                        else
                        {
                            GameObject.Find("AutoPlay").SendMessage("ResumeAutoplaySecond");
                        }

                        GameObject.Find("Main Camera").SendMessage("ReopenPauseStopBtn");
                    }

                    else
                    {
                        GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(true);
                    }

                    I_Intro_SceneSelection.Isdeviceback = true;//按完按鈕才能按後退
                    GameObject.Find(uptouch).GetComponent<Collider>().enabled = false;
                    GameObject goCenterPos = GameObject.Find("CenterPosInSetting");
                    // If the settings anchor has content, that content is destroyed after 1 s,
                    // while every object tagged ResumeMenuButton is told to fade out.
                    if (goCenterPos.transform.childCount > 0)
                    {
                        GameObject.Destroy(goCenterPos.transform.GetChild(0).gameObject, 1f);
                        for (int i = 0; i < GameObject.FindGameObjectsWithTag("ResumeMenuButton").Length;i++)
                        {
                            GameObject.FindGameObjectsWithTag("ResumeMenuButton")[i].SendMessage("ButtonObjFadeOut");
                        }
                    }
                    GameObject.Find("DarkObjForSetting").SendMessage("TurnBright");
                    GameObject.Find("Main Camera").SendMessage("ResetButtonSettingState");
                }
            }

            menu_ActiveButton.enabled = false;

            resunme_ActiveButton.enabled = false;
            hitMenuButton = false;
            hitResumeButton = false;
        }

        // Escape is the back key on Android; the key acts only during a pause, and Ispause is
        // cleared whether or not the resume steps run.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause))
        {
            if (I_Intro_SceneSelection.Ispause)
            {
                // Same resume steps as the Resume button, except that no touched collider is
                // disabled.
                if (Isdeviceback)
                {
                    if (transform.GetChild(0).collider != null)
                    {
                        transform.GetChild(0).collider.enabled = false;//remove cancel btn Collider
                    }

                    if (transform.GetChild(1).collider != null)
                    {
                        transform.GetChild(1).collider.enabled = false;//remove cancel btn Collider
                    }

                    if (J_MENU_Control.isautoplay)
                    {
                        if (I_Intro_PanEvent.first)
                        {
                            GameObject.Find("Main Camera").SendMessage("ResumeAutoPlay");
                        }

                        else
                        {
                            GameObject.Find("AutoPlay").SendMessage("ResumeAutoplaySecond");
                        }

                        GameObject.Find("Main Camera").SendMessage("ReopenPauseStopBtn");
                    }

                    else
                    {
                        GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(true);
                    }

                    I_Intro_SceneSelection.Isdeviceback = true;//按完按鈕才能按後退
                    GameObject goCenterPos = GameObject.Find("CenterPosInSetting");
                    if (goCenterPos.transform.childCount > 0)
                    {
                        GameObject.Destroy(goCenterPos.transform.GetChild(0).gameObject, 1f);
                        for (int i = 0; i < GameObject.FindGameObjectsWithTag("ResumeMenuButton").Length; i++)
                        {
                            GameObject.FindGameObjectsWithTag("ResumeMenuButton")[i].SendMessage("ButtonObjFadeOut");
                        }
                    }
                    GameObject.Find("DarkObjForSetting").SendMessage("TurnBright");
                    GameObject.Find("Main Camera").SendMessage("ResetButtonSettingState");
                }

                I_Intro_SceneSelection.Ispause = false;
            }
        }
	}

    void OpenAnimalCollider()
    {
        // Requires TouchArea to exist and to have at least one child.
        GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(true);
    }

    void AddColliderWall()
    {
        // Loads the BGCollider prefab from Resources and parents it to the main camera, one unit
        // along the camera's local z.
        GameObject goBg = (GameObject)Instantiate(Resources.Load("Prefabs/BGCollider"));
        goBg.transform.parent = Camera.main.transform;
        goBg.transform.localPosition = new Vector3(0,0,1);
    }

    void BackToMEnu()
    {
        if (asyn != null)
        {
            // Lets the pending Menu load activate and replace the current scene.
            asyn.allowSceneActivation = true;
        }
    }
}

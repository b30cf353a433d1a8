/*
 * Sets up the intro scene from each animal's saved light status and ends the intro in one of two
 * ways. On Awake it darkens every animal whose light is off. When every required light is off, it
 * starts the ending sequence with the fire going out. When PlayFinishIntro runs instead, it
 * brightens all animals and fades out the pan's audio, and that fade's completion removes the pan
 * and owl. Static flags here record how far the intro has progressed.
 */
using UnityEngine;

public class I_Intro_OpenCollider : MonoBehaviour
{
    public Animator introAn;
    public Animator lion;
    public Animator flea;
    public Animator rabbit;
    public Animator seal;
    public Animator pan;
    public Animator elephant;
    public Animator bear;
    public Animator snake;
    public Animator newanimal;
    public Animator setting;
    public Animator fire;

    public static bool isfireout = false;
    public GameObject buttonInSetting;
    public Animator owl;
    public static bool isendding = false;
    public static bool isintroend = false;

    void Awake()
    {
        // Runs in Awake, so the dark animations and hidden bright meshes are in place before the
        // first frame renders.
        SetLightState();
    }

    // Use this for initialization
    void Start()
    {
        if (buttonInSetting)
        {
            float aspect = (float)Screen.width / Screen.height;
            // The button position is linear in the screen's aspect ratio, with a fixed depth; for
            // example, aspect 1.5 gives x ≈ -25.73 and y ≈ 14.27.
            buttonInSetting.transform.localPosition = new Vector3(aspect * -6.66667f - 15.73333f, aspect * -0.96847f + 15.72097f, 44.45564f);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void PlayFinishIntro()
    {
        isintroend = true;
        buttonInSetting.SetActive(true);
        lion.Play("Bright");
        flea.Play("Bright");
        rabbit.Play("Bright");
        seal.Play("Bright");
        if (owl != null) Destroy(owl.gameObject);
        if (pan != null)
        {
            // Fades the pan's audio to silence over 0.5 s; when the fade completes, iTween calls
            // DestroyIntro on this object, so the pan is destroyed only after its fade.
            iTween.AudioTo(pan.gameObject, iTween.Hash("volume", 0, "time", 0.5f,
                                                   "oncomplete", "DestroyIntro",
                                                   "oncompletetarget", gameObject));
            pan.Play("FinishIntro");
        }

        elephant.Play("Bright");
        bear.Play("Bright");
        snake.Play("Bright");
        if (newanimal)
        {
            newanimal.Play("Bright");
        }
        fire.Play("FireLoop");
        setting.Play("Bright");
    }

    void DestroyIntro()
    {
        // pan is non-null here because the fade that schedules this call starts only when pan
        // exists; the owl check repeats because the owl may already be destroyed.
        Destroy(pan.gameObject);
        if (owl != null) Destroy(owl.gameObject);
    }

    void SetLightState()
    {
        if (A_BEARPlay.s_bBlowUp) //場景變當氣球關燈後，這兩個物件就會關閉較亮的visual在較暗的obj上面
        {
            GameObject.Find("bear_baloon_turquois_VIS").GetComponent<SetVisByVisObj>().enabled = false;
            GameObject.Find("bear_lace_blue_VIS").GetComponent<SetVisByVisObj>().enabled = false;
            GameObject.Find("bear_baloon_turquois").SetActive(false);
            GameObject.Find("bear_lace_blue").SetActive(false);
        }

        // Each animal whose saved light status is Off starts on its Dark animation; monkey, pig
        // and fish hide their bright mesh instead.
        if (A_BEARPlay.s_estatusLight == ELightStatus.Off) { bear.Play("Dark"); }
        if (B_SNAKEPlay.s_estatusLight == ELightStatus.Off) { snake.Play("Dark"); }
        if (C_ELEPHANTPlay.s_estatusLight == ELightStatus.Off) { elephant.Play("Dark"); }
        if (D_FLEAPlay.s_estatusLight == ELightStatus.Off) { flea.Play("Dark"); }
        if (E_LIONPLay.s_estatusLight == ELightStatus.Off) { lion.Play("Dark"); }
        if (F_RABBITPlay.s_estatusLight == ELightStatus.Off) { rabbit.Play("Dark"); }
        if (G_SEALPlay.s_estatusLight == ELightStatus.Off) { seal.Play("Dark"); }
        if (M_MonkeyPlay.s_estatusLight == ELightStatus.Off) { GameObject.Find("monkey_hammock_bright").GetComponent<MeshRenderer>().enabled = false; }
        if (N_PigPlay.s_estatusLight == ELightStatus.Off) { GameObject.Find("piggy_tent_bright").GetComponent<MeshRenderer>().enabled = false; }
        if (O_FishPlay.s_estatusLight == ELightStatus.Off) { GameObject.Find("fish_bowl_bright").GetComponent<MeshRenderer>().enabled = false; }
        // With the purchase, all ten lights must be off for the ending; without it, only the first
        // seven animals count. If purchased but any of the ten is on, the else branch is skipped
        // and nothing ends.
        if (IAPPurchase.IsPurchased())
        {
            if (A_BEARPlay.s_estatusLight == ELightStatus.Off && B_SNAKEPlay.s_estatusLight == ELightStatus.Off &&
                C_ELEPHANTPlay.s_estatusLight == ELightStatus.Off && D_FLEAPlay.s_estatusLight == ELightStatus.Off &&
                E_LIONPLay.s_estatusLight == ELightStatus.Off && F_RABBITPlay.s_estatusLight == ELightStatus.Off &&
                G_SEALPlay.s_estatusLight == ELightStatus.Off
                && M_MonkeyPlay.s_estatusLight == ELightStatus.Off && N_PigPlay.s_estatusLight == ELightStatus.Off && O_FishPlay.s_estatusLight == ELightStatus.Off
                )
            {
                isendding = true;
                // Ending order: the stop button hides after 0.3 s, touch input is removed at once,
                // ending audio starts after 0.2 s, and the fire-out animation plays immediately.
                Invoke("DestroyStopBtn", 0.3f);
                Destroy(GameObject.Find("TouchArea"));
                Invoke("StartEndingAudio", 0.2f);

                if (J_MENU_Control.isautoplay)
                {
                    I_Intro_SceneSelection.Isdeviceback = true;
                }

                //因為touchareacollider被拿掉，isdeviceback要換一邊，不在Update按後退按鈕
                I_Intro_SceneSelection.Isdeviceback = true;
                PlayFireOut();
            }
        }

        else if (!IAPPurchase.IsPurchased() && A_BEARPlay.s_estatusLight == ELightStatus.Off && B_SNAKEPlay.s_estatusLight == ELightStatus.Off &&
                 C_ELEPHANTPlay.s_estatusLight == ELightStatus.Off && D_FLEAPlay.s_estatusLight == ELightStatus.Off &&
                 E_LIONPLay.s_estatusLight == ELightStatus.Off && F_RABBITPlay.s_estatusLight == ELightStatus.Off &&
                 G_SEALPlay.s_estatusLight == ELightStatus.Off)
        {
            isendding = true;
            Invoke("DestroyStopBtn", 0.3f);
            Destroy(GameObject.Find("TouchArea"));
            Invoke("StartEndingAudio", 0.2f);

            if (J_MENU_Control.isautoplay)
            {
                I_Intro_SceneSelection.Isdeviceback = true;
            }

            I_Intro_SceneSelection.Isdeviceback = true;
            PlayFireOut();
        }
    }

    void DestroyStopBtn()
    {
        // Either object may be missing; each one is hidden only if found.
        GameObject StopBtn = GameObject.Find("StopAutoPlayPos");
        if (buttonInSetting)
        {
            buttonInSetting.SetActive(false);
        }

        if (StopBtn)
        {
            StopBtn.SetActive(false);
        }
    }

    void StartEndingAudio()
    {
        // Requires a StartEnding object; without one, Find returns null and the call throws.
        GameObject.Find("StartEnding").SendMessage("LoadEndingAudio");
    }

    void PlayFireOut()
    {
        fire.Play("Fireout");
    }

    void FinishFadeToBright()
    {
        // Removes only the main camera's first child, and does nothing when the camera has no
        // children.
        if (Camera.main.transform.childCount > 0)
        {
            Destroy(Camera.main.transform.GetChild(0).gameObject);
        }
    }
}

/*
 * Plays the ending scene and then offers a localized play-again button. Start reads the persisted
 * "EndingState" value, hands it to the owl Animator and stores the next value, so visits rotate
 * through four owl endings in a 1, 2, 3, 4, 1 cycle. Timed Invoke calls glint the bulbs at 19
 * seconds and fade to dark at 24 seconds. FinishFadeToDark spawns the try-again overlay and the
 * button, whose collider opens 3 seconds later. The public static flags loadedplayagain and
 * isplayagain can be read by other classes.
 */
using UnityEngine;

public class K_Ending : MonoBehaviour
{
    public Animator owlAn;
    public Animator bulbsAn;


    AsyncOperation asyn;

    public AudioClip clip_action;
    public AudioClip clip_loop;
    GameObject playAgainObj;
    /// <summary>
    /// Set true in Start and again once the button has been spawned.
    /// </summary>
    public static bool loadedplayagain;
    /// <summary>
    /// Becomes true only in OpenCollider, once the play-again button can take touches.
    /// </summary>
    public static bool isplayagain = false;

    GameObject autostopbtn;

    // Use this for initialization
    void Start()
    {
        // The fade is scheduled 5 seconds after the bulbs glint. Both calls look up "DarkObj" by
        // name, so the scene must contain it.
        Invoke("EndingFadeOut", 24);
        // A missing key reads as 1. For example, a stored 4 makes the owl play ending 4 and writes
        // 1 back, so the next visit starts the cycle again.
        if (PlayerPrefs.GetInt("EndingState", 1) == 1)
        {
            PlayerPrefs.SetInt("EndingState", 2);
            owlAn.SetInteger("EndingState", 1);
        }
        else if (PlayerPrefs.GetInt("EndingState", 1) == 2)
        {
            PlayerPrefs.SetInt("EndingState", 3);
            owlAn.SetInteger("EndingState", 2);
        }
        else if (PlayerPrefs.GetInt("EndingState", 1) == 3)
        {
            PlayerPrefs.SetInt("EndingState", 4);
            owlAn.SetInteger("EndingState", 3);
        }
        else if (PlayerPrefs.GetInt("EndingState", 1) == 4)
        {
            PlayerPrefs.SetInt("EndingState", 1);
            owlAn.SetInteger("EndingState", 4);

            // Only screen state 0 moves the owl for ending 4. It replaces the local x and y and
            // keeps z.
            if (J_MENU_ScreenState.screenState == 0)
                owlAn.transform.localPosition = new Vector3(-1.61814f, 0.2149658f,owlAn.transform.localPosition.z);
        }
        Invoke("PlayBulbsGlint", 19);
        loadedplayagain = true;

    }

    void EndingFadeOut()
    {
        GameObject.Find("DarkObj").SendMessage("TurnDark");
        GameObject.Find("DarkObj").audio.Play();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LoadMenu()
    {
        asyn.allowSceneActivation = true;
    }

    void FinishFadeToBright()
    {
    }

    void AddColliderWall()
    {
        // The prefab becomes a child of the main camera at local z 1, so it moves with the camera.
        GameObject CombinWall = ((GameObject)Instantiate(Resources.Load("Prefabs/BGCollider")));
        CombinWall.transform.parent = Camera.main.transform;
        CombinWall.transform.localPosition = new Vector3(0, 0, 1);
    }
    void FinishFadeToDark()
    {
        // The overlay's clone is later found by the name "DarkObjTryAgain(Clone)" in the try-again
        // script, so the prefab name must stay the same.
        Instantiate(Resources.Load("DarkObjTryAgain"));
        LoadPlayAgain();

    }

    void ActionStart()
    {

        // Setting a new clip and calling Play restarts this object's AudioSource from the start of
        // that clip.
        audio.clip = clip_action;
        audio.Play();
    }

    void LoopStart()
    {

        audio.clip = clip_loop;
        audio.Play();
    }

    void PlayBulbsGlint()
    {
        bulbsAn.Play("bulbsGlint");
    }

    void LoadPlayAgain()
    {
        // getLangWords is called again for each comparison. For example, "ko" loads
        // "PlayAgain/playagain_ko", and any code not listed falls back to the English prefab, the
        // same one "en" loads.
        if (J_MENUPlay.getLangWords() == "de")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_de")));
        }
        else if (J_MENUPlay.getLangWords() == "es")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_es")));
        }
        else if (J_MENUPlay.getLangWords() == "fr")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_fr")));
        }
        else if (J_MENUPlay.getLangWords() == "it")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_it")));
        }
        else if (J_MENUPlay.getLangWords() == "jp")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_jp")));
        }
        else if (J_MENUPlay.getLangWords() == "ko")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_ko")));
        }
        else if (J_MENUPlay.getLangWords() == "nl")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_nl")));
        }
        else if (J_MENUPlay.getLangWords() == "no")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_no")));
        }
        else if (J_MENUPlay.getLangWords() == "pt")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_pt")));
        }
        else if (J_MENUPlay.getLangWords() == "ru")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_ru")));
        }
        else if (J_MENUPlay.getLangWords() == "se")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_se")));
        }
        else if (J_MENUPlay.getLangWords() == "tr")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_tr")));
        }
        else if (J_MENUPlay.getLangWords() == "en")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_en")));
        }
        else if (J_MENUPlay.getLangWords() == "zh")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_zh")));
        }
        else if (J_MENUPlay.getLangWords() == "tw")
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_tw")));
        }
        else
        {
            playAgainObj = (GameObject)(Instantiate(Resources.Load("PlayAgain/playagain_en")));
        }

        // The button's collider stays off for 3 seconds so it cannot be tapped while it appears.
        Invoke("OpenCollider", 3f);


        if (J_MENU_ScreenState.screenState == 0)
        {

        }
        else if (J_MENU_ScreenState.screenState == 1)
        {
            // The scale is added to, not multiplied. A prefab scale of (1, 1, 1) becomes (1.5,
            // 1.5, 1). Screen states 1 and 2 get the same enlargement, and state 0 keeps the
            // prefab size.
            playAgainObj.transform.localScale = playAgainObj.transform.localScale + new Vector3(0.5f, 0.5f, 0);

        }
        else if (J_MENU_ScreenState.screenState == 2)
        {
            playAgainObj.transform.localScale = playAgainObj.transform.localScale + new Vector3(0.5f, 0.5f, 0);
        }

        //checking the Loaded TryAgain object	
        loadedplayagain = true;

    }

    void OpenCollider()
    {
        // This assumes the play-again prefab has a collider.
        playAgainObj.collider.enabled = true;
        isplayagain = true;
    }
}

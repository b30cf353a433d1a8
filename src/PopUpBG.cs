/*
 * For users who have not purchased, counts app loads in PlayerPrefs and, on certain loads, shows a
 * localized pop-up under this object. Start turns off the object's BoxCollider, restores the saved
 * count, then runs LoadNewAnimalPop. That method raises and saves the count and then opens the
 * pop-up through NewAnimalsPopUp, destroys this object, or does nothing. Purchased users keep the
 * collider off and see no pop-up.
 */
using UnityEngine;

public class PopUpBG : MonoBehaviour
{

    /// <summary>
    /// Stays 0 when "loadtime" was never saved, so the first counted load becomes 1.
    /// </summary>
    private int LoadTime;

    private GameObject newanimalpop;
    private GameObject popbg;

    // Use this for initialization
    void Start()
    {
        //close all animal button box collider
        gameObject.GetComponent<BoxCollider>().enabled = false;

        //load loadtime
        if (!PlayerPrefs.HasKey("loadtime"))
        {

        }
        else
        {
            LoadTime = PlayerPrefs.GetInt("loadtime");
        }

        LoadNewAnimalPop();

    }

    // Update is called once per frame
    void Update()
    {

    }

    //LoadNewAnimalPop
    void LoadNewAnimalPop()
    {
        //if it's purchased,return
        if (IAPPurchase.IsPurchased())
        {
            return;
        }
        else
        {
            // Worked example: loads 1 to 4 do nothing and load 5 shows the pop-up. Loads 6 to 15
            // do nothing and 16 to 23 destroy this object. Load 24 shows the pop-up again because
            // the equality test runs first, and 25 onward destroy the object.
            LoadTime += 1;
            if (LoadTime == 5 || LoadTime == 24)
            {
                // The collider turned off in Start comes back on only when the pop-up is shown.
                gameObject.GetComponent<BoxCollider>().enabled = true;
                NewAnimalsPopUp();
            }
            else if (LoadTime > 15)
            {
                // Destroy takes effect at the end of the frame, so the count below is still saved
                // on this path.
                Destroy(gameObject);
            }

            //save loadtime
            PlayerPrefs.SetInt("loadtime", LoadTime);
        }
    }

    //Load NewAnimalsPopUp
    void NewAnimalsPopUp()
    {
        // Each branch picks the prefab for the code from J_MENUPlay.getLangWords(). "en" and any
        // unlisted code use the English prefab.
        if (J_MENUPlay.getLangWords() == "de")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/DE_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "es")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/ES_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "fr")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/FR_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "it")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/IT_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "jp")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/JP_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "ko")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/KO_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "nl")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/NL_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "no")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/NO_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "pt")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/PT_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "ru")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/RU_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "se")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/SE_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "tr")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/TR_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "en")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/EN_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "zh")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/ZH_NewAnimalsPopUp"));
        }
        else if (J_MENUPlay.getLangWords() == "tw")
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/TW_NewAnimalsPopUp"));
        }
        else
        {
            newanimalpop = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/EN_NewAnimalsPopUp"));
        }
        // The shared backdrop loads after the language pop-up. Both are parented to this object,
        // so they move with it and are destroyed with it.
        popbg = (GameObject)Instantiate(Resources.Load("Prefabs/NewAnimalsPopUp/PopUpBG"));

        newanimalpop.transform.parent = transform;
        popbg.transform.parent = transform;

    }
}

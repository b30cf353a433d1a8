/*
 * Prepares and plays the narrated intro and hands off when it ends or is skipped. In autoplay,
 * Awake fills the shared static newnum with a random order of animal numbers: ten with the
 * purchase, seven without. Awake then picks the narration clip for the current language.
 * StartIntro starts voice and music, and StartFireAudio starts the fire sound. IntroEnd restores
 * touch and the settings button and removes the pan, while FadeOutSkipIntro flags the intro as
 * skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class I_Intro_PanEvent : MonoBehaviour
{

    public GameObject buttonInSettting;
    /// <summary>
    /// Working pool drawn from without replacement; Awake leaves it empty after the shuffle.
    /// </summary>
    private List<int> AnimalList = new List<int>();
    public GameObject introMusic;
    public static int Animal;
    private int randomnumber;
    private int scenenum;
    public static bool Isendintro = false;
    public static bool first = false;
    /// <summary>
    /// Static, so the order outlives this object; it is cleared before each new shuffle rather than
    /// appended to.
    /// </summary>
    public static List<int> newnum = new List<int>();


    void Awake()
    {
        if (J_MENU_Control.isautoplay)
        {
            if (IAPPurchase.IsPurchased())
            {
                if (newnum.Count > 0)
                {
                    newnum.Clear();
                }

                AnimalList.Add(1);
                AnimalList.Add(2);
                AnimalList.Add(3);
                AnimalList.Add(4);
                AnimalList.Add(5);
                AnimalList.Add(6);
                AnimalList.Add(7);
                AnimalList.Add(8);
                AnimalList.Add(9);
                AnimalList.Add(10);

                // Picks a random remaining index, moves that number to newnum and removes it, so
                // every number appears once. For example, pool [1,2,3] with index 1 yields 2 and
                // leaves [1,3]. Range(int,int) excludes its upper bound, so the index stays valid.
                for (int i = 0; i < 10; i++)
                {
                    randomnumber = UnityEngine.Random.Range(0, AnimalList.Count);
                    newnum.Add(AnimalList[randomnumber]);
                    AnimalList.RemoveAt(randomnumber);
                }
            }

            else
            {
                if (newnum.Count > 0)
                {
                    newnum.Clear();
                }

                AnimalList.Add(1);
                AnimalList.Add(2);
                AnimalList.Add(3);
                AnimalList.Add(4);
                AnimalList.Add(5);
                AnimalList.Add(6);
                AnimalList.Add(7);

                for (int i = 0; i < 7; i++)
                {
                    randomnumber = UnityEngine.Random.Range(0, AnimalList.Count);
                    newnum.Add(AnimalList[randomnumber]);
                    AnimalList.RemoveAt(randomnumber);
                }
            }
        }

        // An unmatched language code leaves the clip already on the AudioSource unchanged.
        switch (J_MENUPlay.getLangSays())
        {
            case "CH":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_CH_FINAL");
                break;
            case "DE":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_DE_FINAL");
                break;
            case "ES":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_ES_FINAL");
                break;
            case "FR":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_FR_FINAL");
                break;
            case "IT":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_IT_FINAL");
                break;
            case "JP":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_JP_FINAL");
                break;
            case "KO":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_KO_FINAL");
                break;
            case "NL":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_NL_FINAL");
                break;
            case "NO":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_NO_FINAL");
                break;
            case "PT":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_PT_FINAL");
                break;
            case "RU":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_RU_FINAL");
                break;
            case "SE":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_SE_FINAL");
                break;
            case "TR":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_TR_FINAL");
                break;
            case "UK":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_UK_FINAL");
                break;
            case "US":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_US_FINAL");
                break;
            case "ZH":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_ZH_FINAL");
                break;
            case "TW":
                audio.clip = (AudioClip)Resources.Load("Intro_Language_Audio/INTRO_TW_FINAL");
                break;
        }
    }

    void StartIntro()
    {
        audio.Play();
        // Narration and background music start together; introMusic must carry an AudioSource.
        introMusic.audio.Play();
    }

    void StartOwlAudio()
    {
    }

    void IntroEnd()
    {
        if (!J_MENU_Control.isautoplay)
        {
            // The first Find only checks that the skip message object exists before telling its
            // parents to remove the intro button.
            if (GameObject.Find("SkipButtonMessage") != null)
            {
                GameObject.Find("SkipButtonMessage").SendMessageUpwards("DestroyIntroButton");
            }
            // Outside autoplay, touch input returns by reactivating the first child of TouchArea.
            GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(true);
        }

        buttonInSettting.SetActive(true);
        Destroy(gameObject);
        // Unloads assets no longer referenced and forces a garbage collection once the intro is
        // over.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void FadeOutSkipIntro()
    {
        // Both static flags are set before the branch, so in autoplay the second condition holds
        // and the main camera is told to continue autoplay.
        first = true;
        Isendintro = true;
        if (!J_MENU_Control.isautoplay)
        {
            GameObject.Find("SkipButtonMessage").SendMessageUpwards("DestroyIntroButton");
        }

        else if (J_MENU_Control.isautoplay && first)
        {
            GameObject.Find("Main Camera").SendMessage("AutoPlayScene");
        }
    }

    void StartFireAudio()
    {
        // Relies on an object named Intro_Fire_01 that answers FireAudioFadeIn.
        GameObject.Find("Intro_Fire_01").SendMessage("FireAudioFadeIn");
    }
}

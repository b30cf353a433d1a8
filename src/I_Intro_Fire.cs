/*
 * Drives the intro fire's sound and its shutdown. FireAudioFadeIn loops the fire clip and fades it
 * to 0.4 volume over one second. StartFireOut plays the one-shot extinguish clip and forwards
 * FireOut to the light object.
 */
using UnityEngine;

public class I_Intro_Fire : MonoBehaviour
{

    public AudioClip clip_FireLoop;
    public AudioClip clip_FireOut;
    public GameObject fireLight;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void FireAudioFadeIn()
    {
        audio.clip = clip_FireLoop;
        audio.Play(); audio.loop = true;
        iTween.AudioTo(gameObject, 0.4f, 1f, 1f);
    }

    void StartFireOut()
    {
        if (J_MENU_Control.snowState == J_MENU_Control.Snow.Snowfall)
        {
            GameObject.Find("setting_mainOpening").renderer.material.mainTexture = (Texture)Resources.Load("IntroSnowTexture/setting_mainOpening_Xmas_Dark");
        }

        audio.clip = clip_FireOut;
        audio.Play(); audio.loop = false;
        fireLight.SendMessage("FireOut", SendMessageOptions.DontRequireReceiver);
    }
}

/*
 * Makes firelight flicker by randomly fading this object against a ground shadow, until a FireOut
 * message stops it.
 */
using UnityEngine;

public class I_Intro_Light : MonoBehaviour
{
    public GameObject groundDark;

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("RandomFade", 0.3f, 0.1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void RandomFade()
    {
        float max = Random.Range(0.3f, 0.6f), time = Random.Range(0.1f, 0.3f);
        // The two alphas always sum to 1; for example, max 0.45 gives the light 0.45 and the
        // ground 0.55.
        iTween.FadeTo(groundDark, (1f - max), time); iTween.FadeTo(gameObject, max, time);
    }

    void FireOut()
    {
        CancelInvoke("RandomFade"); iTween.Stop(groundDark); iTween.Stop(gameObject);
        iTween.FadeTo(groundDark, 1f, 0f); iTween.FadeTo(gameObject, 0f, 0f);
    }
}

/*
 * Destroys its own object when a FinishIntro message or event arrives.
 */
using UnityEngine;

public class I_Intro_OwlEvent : MonoBehaviour
{
    void FinishIntro()
    {
        Destroy(gameObject);
    }
}

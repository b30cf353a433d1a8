/*
 * Keeps one music object that lasts across scene loads. The first Awake creates it from the prefab
 * and marks it DontDestroyOnLoad. Play starts it only once, and destroyMusic removes it and clears
 * both flags, so the next Awake creates a new one.
 */
using UnityEngine;

public class setupBGMusic : MonoBehaviour
{
    public GameObject m_prefebMusic;
    public static GameObject s_goMusic;
    private static bool s_bPlayed = false;
    private static bool s_bCreated = false;

    // Use this for initialization
    void Awake()
    {
        // Instances in scenes loaded later skip creation, so only one music object exists.
        if (!s_bCreated)
        {
            s_goMusic = (GameObject)Instantiate(m_prefebMusic, transform.position, transform.rotation);
            s_goMusic.name = "Music";
            DontDestroyOnLoad(s_goMusic);
            s_bCreated = true;
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void Play()
    {
        if (s_bCreated)
        {
            if (!s_bPlayed)
            {
                s_goMusic.audio.Play();
                s_bPlayed = true;

            }
        }
    }


    public static void destroyMusic()
    {


        if (s_goMusic)
        {
            Destroy(s_goMusic);
            s_bCreated = false;
            s_bPlayed = false;

        }
    }

}

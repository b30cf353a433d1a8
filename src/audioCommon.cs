/*
 * Manages scene audio. Start loads the good-night clip from "GoodNight_Audio/" plus the prefix and
 * language code, and adds a looping source for clip_bg. playLightSwitch and sayGoodNight share
 * m_asBG, so each one replaces the other's clip.
 */
using UnityEngine;

public class audioCommon : MonoBehaviour
{
	public string m_prefixGoodNight;

	public AudioClip m_acLightSwitch;
	
	public AudioSource m_asBG;
    public AudioClip clip_bg;

	private AudioClip m_acGoodNight;

    private AudioSource m_asBgVoice;

	
	// Use this for initialization
	void Start ()
	{
		string strPath = "GoodNight_Audio/"+m_prefixGoodNight+"_"+J_MENUPlay.getLangSays();
		m_acGoodNight = (AudioClip)Resources.Load(strPath);

        m_asBgVoice = (AudioSource)gameObject.AddComponent("AudioSource");
        m_asBgVoice.loop = true;
        m_asBgVoice.clip = clip_bg;
        m_asBgVoice.Play();
	}

    public void playLightSwitch()
	{
		m_asBG.clip = m_acLightSwitch;
		m_asBG.Play();	
	}
	
	public void sayGoodNight()
	{
		m_asBG.clip = m_acGoodNight;
		m_asBG.Play();	
	}
	
	void onLoadNextScene()
	{
		//destroy it,when someone else take control of it
		m_acGoodNight = null;
		m_asBG.clip = null;
	}
}

/*
 * The fade-in step of the credits chain. startAnimation runs once, fades this object to full alpha
 * over m_tmToBright, then starts m_goNotify. m_iNotifyEvent chooses when: 0 after the fade-in, 1
 * on a fade-out callback, 2 after m_NotifyTime seconds.
 */
using UnityEngine;

public class animChain1 : MonoBehaviour 
{
	public GameObject m_goNotify;
	public float m_tmToBright;

	public int m_iNotifyEvent;

	public float m_NotifyTime;

	private bool m_bStarted;


	void Start () 
	{
		m_bStarted = false;
	}

	void Update () 
	{
	}
	
	public void startAnimation()
	{
		// Later calls from the chain or elsewhere are ignored once started.
		if(m_bStarted)
			return;

		m_bStarted = true;

		GameObject.Find("Credits").GetComponent<CreditsPlay>().SendMessage("onAnimStart",gameObject);
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", m_tmToBright, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "onBrightFinished", "oncompletetarget", gameObject));
		
		if(m_iNotifyEvent == 2)
		{
			Invoke("triggerNext",m_NotifyTime);
		}
	}
	
	void onBrightFinished()
	{
		if(m_iNotifyEvent == 0)//brightFinish
		{
			triggerNext();
		}
	}
	
	void onDarkFinished()
	{		
		if(m_iNotifyEvent == 1)//darkFinish
		{
			triggerNext();
		}
	}
	
	void triggerNext()
	{
		if(m_goNotify)
		{
			m_goNotify.SendMessage("startAnimation");
		}
	}
}

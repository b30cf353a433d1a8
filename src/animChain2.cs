/*
 * The hold-and-fade step of the chain. On startAnimation it registers with CreditsPlay and waits
 * m_StayTime. It then fades all children out over m_tmToDark and starts the next step, or returns
 * to the menu when m_goNotify is unset.
 */
using UnityEngine;

public class animChain2 : MonoBehaviour 
{
	public GameObject m_goNotify;

	public float m_tmToDark;

	public float m_StayTime;
	//when a dried hide happened,no need to execute a newly post call
	private bool m_bHide;

	void Start () 
	{
		m_bHide = false;
	}

	void Update () 
	{
	}

	void startAnimation()
	{
		GameObject.Find("Credits").GetComponent<CreditsPlay>().SendMessage("onAnimStay",gameObject);

        Invoke("ToHideAll", m_StayTime);
	}
	
	void onDarkFinished()
	{
	}

	public void ToHideAll()
	{
		if (m_bHide)
			return;

		m_bHide = true;

        Transform[] babies = GetComponentsInChildren<Transform>();

        for (int i = 0; i < babies.Length; i++)
        {
            iTween.FadeTo(babies[i].gameObject, iTween.Hash("alpha", 0, "time", m_tmToDark, "easetype", iTween.EaseType.easeInQuart, "oncomplete", "onDarkFinished", "oncompletetarget", gameObject));
        }
	    
		// The next step starts while the fade is still running, not when it completes.
		ToTriggerNext();
	}

	void ToTriggerNext()
	{
		if(m_goNotify)
		{
			m_goNotify.SendMessage("startAnimation");
		}
		else
			GameObject.Find("goToMenu").GetComponent<backToMenu>().ToMenu();
	}
}

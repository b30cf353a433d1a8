/*
 * A credits page that, once turned bright, registers with CreditsPlay and hides itself after six
 * seconds. Hiding fades every child to transparent over one second. It then brightens m_goNotify
 * or, when none is set, darkens "DarkObj".
 */
using UnityEngine;

public class SeitePlay : MonoBehaviour 
{
	public GameObject m_goNotify;

	void Start () 
	{
	}

	void Update () 
	{
	}

	void turnBright()
	{
		GameObject.Find("Credits").GetComponent<CreditsPlay>().SendMessage("onAnimStay",gameObject);
		Invoke("ToHideAll",6f);
	}

	void onDarkFinished()
	{
	}

	public void ToHideAll()
	{
		GameObject.Find("Credits").GetComponent<CreditsPlay>().SendMessage("onAnimStay",gameObject);

		Transform[] babies = GetComponentsInChildren<Transform>();

		for (int i=0; i < babies.Length; i++) 
		{
			iTween.FadeTo(babies[i].gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.easeInQuart, "oncomplete", "onDarkFinished", "oncompletetarget", gameObject));
		}
		
		if(m_goNotify)
		{
			m_goNotify.SendMessage("turnBright");		
		}
		else
		{
			GameObject.Find("DarkObj").SendMessage("TurnDark");
		}
	}
}

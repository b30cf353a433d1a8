/*
 * Runs the credits sequence. 0.8 seconds after start it begins the animChain1 on "seite1_BG". Each
 * page reports itself through onAnimStay, so a click on "goTrigger" can end the current page
 * early.
 */
using UnityEngine;

public class CreditsPlay : MonoBehaviour 
{
	private GameObject m_goAnim;

	void Start () 
	{
		Invoke("startAnimChain", 0.8f);		
	}

	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			bool isHit = false;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit, 100)) 
			{
				isHit = true;
			}

			// A click does nothing until a page has registered, or when the registered object has
			// no animChain2.
			if(isHit && (hit.collider.gameObject.name == "goTrigger") && m_goAnim)
			{
				animChain2 chain;
				if(chain = m_goAnim.GetComponent<animChain2>())
				{
					chain.ToHideAll();
				}
			}
		}
	}

	void startAnimChain()
	{
		GameObject.Find("seite1_BG").GetComponent<animChain1>().startAnimation();
	}
	
	void onAnimStay(GameObject goAnim)
	{
		m_goAnim = goAnim;
	}
	
	void onAnimStart(GameObject goAnim)
	{
	}
}

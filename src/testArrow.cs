/*
 * Swaps two scene arrows on click. A left press whose raycast hits myarrow_up hides that arrow and
 * shows myarrow_down. Any left release shows myarrow_up again.
 */
using UnityEngine;

public class testArrow : MonoBehaviour {
	
	private GameObject m_goArrowUp;
	private GameObject m_goArrowDown;
	
	// Use this for initialization
	void Start () {
		m_goArrowDown = GameObject.Find("myarrow_down");
		m_goArrowUp = GameObject.Find("myarrow_up");
		
		m_goArrowDown.SetActive(false);
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			bool hit = false;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayHit;
			if(Physics.Raycast(ray, out rayHit, Mathf.Infinity)){
				hit = true;	
			}
			
		 	if (hit){
				// The match is by the hit object's name alone.
				if(rayHit.collider.gameObject.name == "myarrow_up"){
		  			//动作
					m_goArrowUp.SetActive(false);
					m_goArrowDown.SetActive(true);
				}
			}
		}else if (Input.GetMouseButtonUp(0)){
			// This is an else-if, so a release in the same frame as a press is not handled.
			m_goArrowUp.SetActive(true);
			m_goArrowDown.SetActive(false);
		}
	}
}

using UnityEngine;

/// <summary>
/// Opens the touch area at scene start when auto-play is off.
/// </summary>
public class AutoControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!J_MENU_Control.isautoplay){
			GameObject.Find("TouchArea").transform.GetChild(0).gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class I_Intro_DeleteSnow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Delete(){
		// Called by message from I_Intro_End when the snow scene ends.
		Destroy(this.gameObject);
	}
}

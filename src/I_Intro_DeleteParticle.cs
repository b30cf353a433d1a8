using UnityEngine;

public class I_Intro_DeleteParticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Delete(){
		// Called by message, so the object removes itself when told.
		Destroy(this.gameObject);
	}
}

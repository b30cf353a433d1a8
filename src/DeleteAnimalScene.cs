using UnityEngine;

public class DeleteAnimalScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void DeleteLoaded()
	{
		// Drops the first entry of newnum. This throws if the list is empty.
		I_Intro_PanEvent.newnum.RemoveAt(0);
	}


}

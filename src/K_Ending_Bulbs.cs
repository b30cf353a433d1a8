using UnityEngine;

public class K_Ending_Bulbs : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Plays this object's AudioSource. Nothing in this class calls it directly.
	/// </summary>
	void Glint()
	{
		audio.Play();
	}
}

using UnityEngine;

public class GetPanSpeed : MonoBehaviour {

	/// <summary>
	/// Holds this object's position each frame, read by SnowParticleControl as wind input.
	/// </summary>
	public static float panSpeedX;
	public static float panSpeedY;
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update () {
		panSpeedX = transform.position.x;
		panSpeedY = transform.position.y;
	}

	void CloseWindKey()
	{
		
	}
}

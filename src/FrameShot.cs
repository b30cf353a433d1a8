using UnityEngine;

public class FrameShot : MonoBehaviour {

	public static bool s_bStarted = false;

	GameObject m_goTarget;
	static float s_tmStart = 0f;

	// Use this for initialization
	void Start () {
		// Requires a SetVis component on the same object.
		m_goTarget = GetComponent<SetVis>().target;
	}
	
	// Update is called once per frame
	void Update () {
		if (!s_bStarted) {
			return;
		}
		float tmInterval = Time.time - s_tmStart;
		// A shot flag lasts about 0.2 seconds after startShot.
		if (tmInterval > 0.2){
			s_bStarted = false;
			return;
		}
	}

	/// <summary>
	/// The state is static, so one call affects every FrameShot.
	/// </summary>
	public static void startShot() {
		s_bStarted = true;
		s_tmStart = Time.time;
	}
}

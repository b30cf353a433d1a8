/*
 * Blinks this star and its matching Light object together, rerolling about once a second.
 * Random.Range(1, 3) yields 1 or 2, so each roll shows them with even odds.
 */
using UnityEngine;

public class StarGlowing : MonoBehaviour {

	GameObject m_goLight;
	float m_tmFlash;

	// Use this for initialization
	void Start () {
		m_goLight = GameObject.Find (gameObject.name.Replace ("StarGlow", "Light"));
		flashWagonStar();
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - m_tmFlash < 1f) {
			return;
		}
		flashWagonStar();
	}

	void flashWagonStar() {
		m_tmFlash = Time.time;
		int flashCount = Random.Range (1, 3);
		bool isVisible = false;
		if (flashCount == 1) {
			isVisible = true;
		}
		gameObject.renderer.enabled = isVisible;
		m_goLight.renderer.enabled = isVisible;
	}
}

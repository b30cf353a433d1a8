/*
 * Plays the house's own sound when HouseOpen starts, but only if the snake scene's light was on at
 * Start.
 */
using UnityEngine;

public class B_HOUSEAudio : MonoBehaviour {

	AudioSource m_asHouse = null;

	void Start () {
		if(B_SNAKEPlay.s_estatusLight == ELightStatus.On) {
			m_asHouse = gameObject.audio;
		}
	}

	void Update () {
	}

	void animBegin(string nameAnim) {
		if(!m_asHouse) {
			return;
		}
		if(nameAnim == "HouseOpen") {
			m_asHouse.Play();
		}
	}
}

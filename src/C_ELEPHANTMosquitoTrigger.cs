/*
 * Gives the live mosquito a 4×4×1 box collider, moves this object under it, then deactivates the
 * mosquito's parent, which hides both.
 */
using UnityEngine;

public class C_ELEPHANTMosquitoTrigger : MonoBehaviour {
	
	void Start () {
		GameObject target = GameObject.Find("mosquito_alive");
		target.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
		transform.parent = GameObject.Find("mosquito_alive").transform;
		target.transform.parent.gameObject.SetActive(false);
	}
	
	void Update () {
	}
}

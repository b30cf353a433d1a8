/*
 * Fades the parent object in to full opacity over one second on Start, using iTween with its
 * completion callback sent back to this object; ButtonObjFadeOut is the matching fade to zero.
 */
using UnityEngine;

public class H_UI_ButtonFadeEffect : MonoBehaviour {
	
	GameObject target;
	
	void Awake(){
		// Awake caches the parent before Start runs, so the object must have a parent.
		target = this.transform.parent.gameObject;
	}

	// Use this for initialization
	void Start () {
		ButtonObjFadeIn();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonObjFadeIn(){
		// oncompletetarget sends FinishFadeIn to this object, not to the parent being faded.
		iTween.FadeTo(target, iTween.Hash("alpha", 1, "time" , 1.0f, "oncomplete", "FinishFadeIn", "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
	}
	
	void FinishFadeIn(){
	
	}
	
	
	void ButtonObjFadeOut(){
		iTween.FadeTo(target, iTween.Hash("alpha", 0, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "FinishFadeOut", "oncompletetarget", this.gameObject));
	}
	
	void FinishFadeOut(){
	
	}
}

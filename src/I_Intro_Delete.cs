using UnityEngine;

public class I_Intro_Delete : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//检测说话代码数量发送消失信号
	void DeleteLoaded(){
		// Drops the oldest entry; the list must not be empty when this message arrives.
		I_Intro_PanEvent.newnum.RemoveAt(0);
	}
}

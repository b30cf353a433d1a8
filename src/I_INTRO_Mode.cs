using UnityEngine;

public class I_INTRO_Mode : MonoBehaviour {

	// Use this for initialization
	void Awake(){
		//雪模式
		if (J_MENU_Control.snowState == J_MENU_Control.Snow.Snowfall){
			// The same component serves the intro and the settings scene; the loaded scene name
			// picks which variant is added.
			if(Application.loadedLevelName == "I_INTRO"){
				Application.LoadLevelAdditive("I_INREO_Snow");
			}else{
				Application.LoadLevelAdditive("Setting_Snow");
			}
		}else{
			//普通模式
			if(Application.loadedLevelName == "I_INTRO"){
				// The normal variant comes from a prefab under Resources rather than an additive
				// scene.
				GameObject.Instantiate(Resources.Load("Intro_Root_Normal"));
			}else{
				GameObject.Instantiate(Resources.Load("Setting_Root_Normal"));
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}

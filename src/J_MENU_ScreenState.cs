using UnityEngine;

/// <summary>
/// Keeps the screen's aspect for the scenes: 0 for 4:3, 1 for 3:2, 2 for 16:9.
/// </summary>
public class J_MENU_ScreenState : MonoBehaviour {
	public static int screenState = 0;

	void Awake () {
		RR_ScreenState.EScreenSize size = RR_ScreenState.GetScreenSize();
		if(size == RR_ScreenState.EScreenSize._3to2){
			screenState = 1;
		}else if(size == RR_ScreenState.EScreenSize._16to9){
			screenState = 2;
		}else{
			screenState = 0;
		}
	}
}

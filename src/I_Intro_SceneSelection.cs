using UnityEngine;

/// <summary>
/// On the intro and Setting scenes' Main Camera: the scene chosen, and the flags the animal scenes
/// and the pause panel share.
/// </summary>
public class I_Intro_SceneSelection : MonoBehaviour {
	public static bool IsSetting = false;
	public static int Scenenum = 0;
	public static bool Isdeviceback = true;
	public static bool Ispause = false;
}

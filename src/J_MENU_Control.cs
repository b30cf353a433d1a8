using UnityEngine;

/// <summary>
/// The menu's control on Main_menu: the auto-play and snow switches every scene reads, the
/// rating prompt and the fades of the menu's own music.
/// </summary>
public class J_MENU_Control : MonoBehaviour {
	public enum Snow {
		Normal,
		Snowfall
	};

	public static bool isautoplay = false;
	public static bool openAppKey = false;
	public static Snow snowState = Snow.Normal;

	/// <summary>
	/// The rating prompt, assigned in the scene; AppBgCount asks for it through ShowRatingObj.
	/// </summary>
	public GameObject ratingObj;

	void ShowRatingObj(){
		ratingObj.SetActive(true);
	}

	void BGAudioFadeOut(){
		iTween.AudioTo(this.gameObject, 0f ,1f ,2f);
	}

	void BGAudioFadeIn(){
		iTween.AudioTo(this.gameObject, 1f ,1f ,2f);
	}
}

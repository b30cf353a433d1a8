using UnityEngine;

/// <summary>
/// The menu's control on Main_menu: its buttons (play, auto-play, snow, purchase, credits), the
/// auto-play and snow switches every scene reads, the rating prompt and the fades of the menu's music.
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
	/// Its answers are the colliders goRate and goLater inside it.
	/// </summary>
	public GameObject ratingObj;

	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 100))
			{
				switch (hit.collider.name)
				{
					case "goPlay":
						isautoplay = false;
						Application.LoadLevelAsync("I_INTRO");
						break;
					case "goAutoPlay":
						isautoplay = true;
						Application.LoadLevelAsync("I_INTRO");
						break;
					case "goSnow":
						snowState = snowState == Snow.Normal ? Snow.Snowfall : Snow.Normal;
						break;
					case "goPurchase":
						Application.LoadLevelAsync("Purchase");
						break;
					case "goCredits":
						Application.LoadLevelAsync("Credits");
						break;
					case "goRate":
						PlayerPrefs.SetInt("haveRated", 1);
						ratingObj.SetActive(false);
						break;
					case "goLater":
						ratingObj.SetActive(false);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Shown once when AppBgCount.Count has set openTimes 2, then again on each ask once it has set 14.
	/// </summary>
	void ShowRatingObj(){
		int openTimes = PlayerPrefs.GetInt("openTimes", 0);
		if ((openTimes == 2 && PlayerPrefs.GetInt("RatingFirstTimeShow", 0) == 0) || openTimes == 14){
			PlayerPrefs.SetInt("RatingFirstTimeShow", 1);
			ratingObj.SetActive(true);
		}
	}

	void BGAudioFadeOut(){
		iTween.AudioTo(setupBGMusic.s_goMusic, 0f ,1f ,2f);
	}

	void BGAudioFadeIn(){
		iTween.AudioTo(setupBGMusic.s_goMusic, 1f ,1f ,2f);
	}
}

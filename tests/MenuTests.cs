/*
 * Tests the main menu. MainScript turns clicks on houses into scene loads. J_MENU_Control's
 * buttons load scenes, set the autoplay flag and toggle snow. AppBgCount's resume messages control
 * the rating prompt. LoadAfterClick rebuilds the whole menu for each case, clicks one object and
 * reports the scene that is loaded afterwards. The rating test then works on that built menu
 * through ResumeScene messages and button clicks.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Static so the builder callback can hand the rating root to the test. It is replaced on every
	/// build.
	/// </summary>
	static GameObject s_goRating;

	static void BuildMenu()
	{
		Game.Camera();
		Game.Object("Menu", typeof(MainScript));
		Game.Object("goVersion").AddComponent<TextMesh>();
		Game.Box("goBear", new Vector3(-2, 0, 0));
		Game.Box("goLang", new Vector3(2, 0, 0));
		// goLion lies far along z, and clicking it leaves the menu in place.
		Game.Box("goLion", new Vector3(0, 2, 200));
		Game.Box("goNothing", new Vector3(0, -2, 0));
		s_goRating = Game.Object("RatingObj");
		Game.Object("Main_menu", typeof(J_MENU_Control)).GetComponent<J_MENU_Control>().ratingObj = s_goRating;
		Game.Object("AppBgCount", typeof(AppBgCount));
		string[] names = { "goPlay", "goAutoPlay", "goSnow", "goPurchase", "goCredits", "goRate", "goLater" };
		for (int i = 0; i < names.Length; i++)
			Game.Box(names[i], new Vector3(i - 3, 3, 0)).transform.parent = i > 4 ? s_goRating.transform : null;
		// The prompt starts hidden; only AppBgCount's resume handling shows it.
		s_goRating.SetActive(false);
	}

	static string LoadAfterClick(string name, bool autoPlayBefore = false)
	{
		Game.Reset();
		// Sets the static autoplay flag before the menu loads, so a test can check whether a
		// button clears it.
		J_MENU_Control.isautoplay = autoPlayBefore;
		Host.RegisterScene("Menu", BuildMenu);
		// The target scenes are empty because only the loaded scene name is checked.
		foreach (string scene in new[] { "Bear", "LangSetting", "Lion", "I_INTRO", "Purchase", "Credits" }) Host.RegisterScene(scene, () => { });
		Host.LoadScene("Menu", false);
		Host.Step();
		Game.Click(GameObject.Find(name));
		Host.Step();
		return Application.loadedLevelName;
	}

	[Fact]
	public void ClicksOnTheHousesOpenTheirScenes()
	{
		Assert.Equal("Bear", LoadAfterClick("goBear"));
		Assert.Equal("LangSetting", LoadAfterClick("goLang"));
		// Neither goLion nor the empty spot goNothing changes the scene.
		Assert.Equal("Menu", LoadAfterClick("goLion"));
		Assert.Equal("Menu", LoadAfterClick("goNothing"));
	}

	[Fact]
	public void VersionTextIsShown()
	{
		LoadAfterClick("goNothing");
		Assert.Equal("1.9.", GameObject.Find("goVersion").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void PlayPurchaseAndCreditsOpenTheirScenes()
	{
		// goPlay opens the intro and clears an autoplay flag set beforehand.
		Assert.Equal("I_INTRO", LoadAfterClick("goPlay", true));
		Assert.False(J_MENU_Control.isautoplay);
		Assert.Equal("Purchase", LoadAfterClick("goPurchase"));
		Assert.Equal("Credits", LoadAfterClick("goCredits"));
	}

	[Fact]
	public void AutoPlayOpensTheIntroInAutoPlay()
	{
		Assert.Equal("I_INTRO", LoadAfterClick("goAutoPlay"));
		Assert.True(J_MENU_Control.isautoplay);
	}

	[Fact]
	public void SnowSwitchesSnowfallOnAndOff()
	{
		Assert.Equal("Menu", LoadAfterClick("goSnow"));
		Assert.Equal(J_MENU_Control.Snow.Snowfall, J_MENU_Control.snowState);
		// The second click toggles back to Normal without a frame in between.
		Game.Click(GameObject.Find("goSnow"));
		Assert.Equal(J_MENU_Control.Snow.Normal, J_MENU_Control.snowState);
	}

	// The prompt comes once when Count has set openTimes 2, then on each resume from 14 on until rated.
	[Fact]
	public void TheRatingPromptFollowsTheCountsAndItsAnswers()
	{
		LoadAfterClick("goNothing");
		GameObject count = GameObject.Find("AppBgCount");
		count.SendMessage("ResumeScene");
		Assert.False(s_goRating.activeSelf);
		// openTimes 2 makes the next resume show the prompt. After "later", the following resume
		// does not show it again.
		PlayerPrefs.SetInt("openTimes", 2);
		count.SendMessage("ResumeScene");
		Assert.True(s_goRating.activeSelf);
		Game.Click(GameObject.Find("goLater"));
		Assert.False(s_goRating.activeSelf);
		count.SendMessage("ResumeScene");
		Assert.False(s_goRating.activeSelf);
		// From 14 the prompt comes back on resume. Choosing rate saves haveRated 1, and no resume
		// shows it after that.
		PlayerPrefs.SetInt("openTimes", 14);
		count.SendMessage("ResumeScene");
		Assert.True(s_goRating.activeSelf);
		Game.Click(GameObject.Find("goRate"));
		Assert.False(s_goRating.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("haveRated"));
		count.SendMessage("ResumeScene");
		Assert.False(s_goRating.activeSelf);
		Assert.Empty(Host.Errors);
	}
}

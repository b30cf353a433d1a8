/*
 * Tests the language-setting scene, the back-to-menu script, the try-again overlay and the
 * language defaults. Each scene is a builder callback registered with Host. Host loads it, then
 * drives it one frame at a time with Host.Step or over a stretch of scene time with Host.Run. Game
 * makes the objects and the clicks and touches. Every test first calls Game.Reset, directly or
 * through Start or BuildBackToMenu. The tests then check the chosen language in PlayerPrefs, which
 * icons can be found, the DarkObj alpha and which scene is loaded.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
{
	/// <summary>
	/// Each icon is two boxes at the same x: the plain one at z 0 and an _active twin one unit
	/// further along z. The tests tell the chosen language by which plain icon GameObject.Find can
	/// still find.
	/// </summary>
	static void Icon(string name, float x)
	{
		Game.Box(name, new Vector3(x, 0, 0));
		Game.Box(name + "_active", new Vector3(x, 0, 1));
	}

	/// <summary>
	/// Builds the objects J_MENUPlay looks up by name: the arrow with its two child boxes, five
	/// column objects, three icon pairs and the DarkObj fader.
	/// </summary>
	static void BuildLangSetting()
	{
		Game.Camera();
		Game.Object("LangSetting", typeof(J_MENUPlay));
		GameObject arrow = Game.Object("LANG_ARROW");
		Game.Box("LANG_ARROW_arrow", new Vector3(-3, 2, 0)).transform.parent = arrow.transform;
		Game.Box("LANG_ARROW_arrow_active", new Vector3(-3, 2, 1)).transform.parent = arrow.transform;
		// Only column E is checked, in WideScreensMoveTheArrowAndColumns.
		foreach (string c in new[] { "A", "B", "C", "D", "E" }) Game.Object("LANG_ICONS_CLOUMN_" + c);
		Icon("LANG_ICONS_UK", -1);
		Icon("LANG_ICONS_FR", 1);
		Icon("LANG_ICONS_CH", 3);
		Game.Object("DarkObj", typeof(MeshRenderer), typeof(H_UI_DarkObj));
	}

	/// <summary>
	/// Registers both scene builders, so a click in either scene can load the other, then loads the
	/// requested scene and steps one frame.
	/// </summary>
	static void Start(string scene)
	{
		Game.Reset();
		Host.RegisterScene("LangSetting", BuildLangSetting);
		Host.RegisterScene("Menu", () =>
		{
			Game.Camera();
			Game.Object("Menu", typeof(MainScript));
			Game.Object("goVersion").AddComponent<TextMesh>();
			Game.Box("goLang", Vector3.zero);
		});
		Host.LoadScene(scene, false);
		Host.Step();
	}

	static void OpenLangSetting()
	{
		Game.Click(GameObject.Find("goLang"));
		Host.Step();
		Assert.Equal("LangSetting", Application.loadedLevelName);
	}

	/// <summary>
	/// The tests read 0 here once the fade-in has cleared and 1 once the fade-out is fully dark.
	/// </summary>
	static float Alpha() { return GameObject.Find("DarkObj").renderer.material.color.a; }

	[Fact]
	public void ChoosingFrenchSavesItAndReturnsToMenu()
	{
		Start("Menu");
		OpenLangSetting();
		// No language is saved yet, so the UK plain icon is already gone: English is the current
		// choice.
		Assert.Null(GameObject.Find("LANG_ICONS_UK"));
		Host.Run(2.1f);
		Assert.Equal(0f, Alpha());
		// A single touch on FR saves both keys at once and swaps the icons. UK's plain icon comes
		// back and FR's disappears.
		Game.Touch(GameObject.Find("LANG_ICONS_FR"));
		Assert.Equal("fr", PlayerPrefs.GetString("LangWords"));
		Assert.Equal("FR", PlayerPrefs.GetString("LangSays"));
		Assert.NotNull(GameObject.Find("LANG_ICONS_UK"));
		Assert.Null(GameObject.Find("LANG_ICONS_FR"));
		// The exit takes just over 2 s. At 2.06 s the scene is still LangSetting at full dark, and
		// by 2.12 s the menu is loaded.
		Host.Run(2.06f);
		Assert.Equal("LangSetting", Application.loadedLevelName);
		Assert.Equal(1f, Alpha());
		Host.Run(0.06f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("fr", J_MENUPlay.getLangWords());
		// I_Intro_Stars_Show picks the "fr" prefab from the saved language.
		Game.Object("Stars", typeof(I_Intro_Stars_Show));
		Assert.NotNull(GameObject.Find("fr(Clone)"));
		OpenLangSetting();
		Host.Step();
		// On a second visit the saved French choice is shown again from the start.
		Assert.Null(GameObject.Find("LANG_ICONS_FR"));
		Assert.NotNull(GameObject.Find("LANG_ICONS_UK"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OnlyATapOnAnotherIconChangesTheLanguage()
	{
		Start("LangSetting");
		// The touch begins on FR but ends on UK_active, so it is not a tap on one icon and FR
		// stays unchosen.
		Input.FeedTouch(TouchPhase.Began, Game.ScreenPoint(GameObject.Find("LANG_ICONS_FR")));
		Host.Step();
		Input.FeedTouch(TouchPhase.Ended, Game.ScreenPoint(GameObject.Find("LANG_ICONS_UK_active")));
		Host.Step();
		Assert.NotNull(GameObject.Find("LANG_ICONS_FR"));
		// Tapping the language that is already active saves nothing, yet it still leaves for the
		// menu within 2.2 s.
		Game.Touch(GameObject.Find("LANG_ICONS_UK_active"));
		Assert.False(PlayerPrefs.HasKey("LangSays"));
		Host.Run(2.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Start("LangSetting");
		Game.Touch(GameObject.Find("LANG_ICONS_CH"));
		// The CH icon stores the word language "de" but keeps "CH" as the voice key.
		Assert.Equal("de", PlayerPrefs.GetString("LangWords"));
		Assert.Equal("CH", PlayerPrefs.GetString("LangSays"));
	}

	[Fact]
	public void WideScreensMoveTheArrowAndColumns()
	{
		// Both widths use a height of 640, so the aspect ratios are 1.5 and 1.775. The wider
		// screen pushes the arrow from x 1 to x 3 and column E from x -1 to x -3.
		foreach (int w in new[] { 960, 1136 })
		{
			Start("LangSetting");
			Screen.SetResolution(w, 640, true);
			// The scene is loaded again after the resolution change so it reads the new size.
			Host.LoadScene("LangSetting", false);
			Host.Step();
			float x = w == 960 ? 1 : 3;
			Assert.Equal(new Vector3(x, 0, 0), GameObject.Find("LANG_ARROW").transform.position);
			Assert.Equal(new Vector3(-x, -0.7f, 0), GameObject.Find("LANG_ICONS_CLOUMN_E").transform.position);
		}
	}

	[Fact]
	public void BackKeyLeavesOnce()
	{
		Start("LangSetting");
		Input.FeedKey(KeyCode.Escape);
		Host.Step();
		// Escape disables the arrow's collider and parents a BGCollider clone to the camera to
		// block further input.
		Assert.False(GameObject.Find("LANG_ARROW_arrow").collider.enabled);
		Assert.Equal(Camera.main.transform, GameObject.Find("BGCollider(Clone)").transform.parent);
		Input.FeedKey(KeyCode.P);
		Host.Step();
		// A second key press adds no second blocking collider, and the records show a single trip
		// to the menu.
		Assert.Equal(1, Camera.main.transform.childCount);
		Host.Run(2.2f);
		Assert.Equal(new[] { "scene LangSetting", "scene Menu" }, Host.Records.ToArray());
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Builds only what backToMenu needs: the arrow pair under a "4:3" root, the fader and an empty
	/// Menu target.
	/// </summary>
	static void BuildBackToMenu()
	{
		Game.Reset();
		Host.RegisterScene("Menu", () => { });
		Game.Camera();
		GameObject root = Game.Object("4:3");
		Game.Box("LANG_ARROW_arrow", new Vector3(-3, 2, 0)).transform.parent = root.transform;
		Game.Box("LANG_ARROW_arrow_active", new Vector3(-3, 2, 1)).transform.parent = root.transform;
		Game.Object("DarkObj", typeof(MeshRenderer), typeof(H_UI_DarkObj));
		Game.Object("Back", typeof(backToMenu));
		Host.Step();
	}

	[Fact]
	public void BackToMenuLeavesOnceByArrowOrKey()
	{
		BuildBackToMenu();
		Game.Touch(GameObject.Find("LANG_ARROW_arrow"));
		// Touching the arrow turns off the active arrow's collider. The Escape after it still
		// leaves the camera with one child, and Menu is loaded once.
		Assert.False(GameObject.Find("LANG_ARROW_arrow_active").collider.enabled);
		Input.FeedKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(1, Camera.main.transform.childCount);
		Host.Run(2.2f);
		Assert.Equal(new[] { "scene Menu" }, Host.Records.ToArray());
		BuildBackToMenu();
		// In the rebuilt scene, pressing P starts the fade as well. It is fully dark at 2.08 s,
		// and Menu is recorded once by 2.14 s.
		Input.FeedKey(KeyCode.P);
		Host.Run(2.08f);
		Assert.Equal(1f, GameObject.Find("DarkObj").renderer.material.color.a);
		Host.Run(0.06f);
		Assert.Equal(new[] { "scene Menu" }, Host.Records.ToArray());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TryAgainOverlayWaitsThenDarkensToMenu()
	{
		Game.Reset();
		Host.RegisterScene("Menu", () => { });
		GameObject dark = (GameObject)Object.Instantiate(Resources.Load("DarkObjTryAgain"));
		// The overlay loaded from Resources stays fully dark for 3 s and is clear by 3.6 s.
		// TurnDark then fades it and loads the menu within 2.1 s.
		Host.Run(3f);
		Assert.Equal(1f, dark.renderer.material.color.a);
		Host.Run(0.6f);
		Assert.Equal(0f, dark.renderer.material.color.a);
		dark.SendMessage("TurnDark");
		Host.Run(2.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DefaultsFollowTheSystemLanguage()
	{
		Game.Reset();
		// With no saved choice, the language follows Application.systemLanguage. German gives
		// de/DE, while Greek, like the default, falls back to en/UK.
		Assert.Equal("en", J_MENUPlay.getLangWords());
		Assert.Equal("UK", J_MENUPlay.getLangSays());
		Application.systemLanguage = SystemLanguage.German;
		Assert.Equal("de", J_MENUPlay.getLangWords());
		Assert.Equal("DE", J_MENUPlay.getLangSays());
		Application.systemLanguage = SystemLanguage.Greek;
		Assert.Equal("en", J_MENUPlay.getLangWords());
		Assert.Equal("UK", J_MENUPlay.getLangSays());
	}
}

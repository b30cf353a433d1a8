/*
 * Tests the intro, the Setting houses, the ending and the pause panel. BuildHouses builds one
 * object layout for both I_INTRO and Setting, adding the narration, owl, music and skip button
 * only for I_INTRO; Load registers those scenes along with empty Menu and ending scenes, then
 * loads one. LightsOff sets the ten animals' static light states, which decide whether Setting
 * starts the ending, and several tests set other game statics directly before loading. Checks read
 * animation and audio records, what GameObject.Find still finds active, and the loaded scene.
 */
using UnityEngine;
using Xunit;

public class IntroEndingTests
{
	/// <summary>
	/// The houses and the owl are such objects, checked through their animation records.
	/// </summary>
	static Animator Anim(string name) { return Game.Object(name, typeof(Animator)).GetComponent<Animator>(); }
	static GameObject Dark(string name) { return Game.Object(name, typeof(MeshRenderer), typeof(H_UI_DarkObj)); }

	/// <summary>The houses as I_INTRO and Setting hold them: Main Camera with the house lights and the pause panel, the houses, the settings button, the fire and the ending's objects.</summary>
	static void BuildHouses(bool intro)
	{
		GameObject cam = Game.Camera().gameObject;
		Game.Object("Mode", typeof(I_INTRO_Mode));
		cam.AddComponent<I_Intro_SceneSelection>();
		I_Intro_OpenCollider oc = cam.AddComponent<I_Intro_OpenCollider>();
		oc.bear = Anim("bear"); oc.snake = Anim("snake"); oc.elephant = Anim("elephant"); oc.flea = Anim("flea");
		oc.lion = Anim("lion"); oc.rabbit = Anim("rabbit"); oc.seal = Anim("seal"); oc.setting = Anim("setting");
		foreach (string name in new[] { "monkey_hammock_bright", "piggy_tent_bright", "fish_bowl_bright" }) Game.Object(name, typeof(MeshRenderer));
		oc.buttonInSetting = Game.Box("buttonInSetting", Vector3.zero);
		// Active only in Setting; in I_INTRO it is expected to appear once the intro ends.
		oc.buttonInSetting.SetActive(!intro);
		GameObject houses = Game.Object("Houses");
		houses.transform.parent = Game.Object("TouchArea").transform;
		Game.Box("goPig", new Vector3(-3, 0, 0)).transform.parent = houses.transform;
		// GameObject.Find skips inactive objects, so the tests read finding TouchArea/Houses as
		// the houses being shown.
		houses.SetActive(false);
		GameObject fire = Game.Object("Intro_Fire_01", typeof(AudioSource), typeof(I_Intro_Fire));
		oc.fire = fire.AddComponent<Animator>();
		I_Intro_Light light = Game.Object("FireLight", typeof(MeshRenderer)).AddComponent<I_Intro_Light>();
		light.groundDark = Game.Object("GroundDark", typeof(MeshRenderer));
		fire.GetComponent<I_Intro_Fire>().fireLight = light.gameObject;
		I_Intro_End end = Game.Object("StartEnding", typeof(AudioSource)).AddComponent<I_Intro_End>();
		end.settingCamera = cam;
		end.settingObj = Game.Object("SettingRoot");
		end.darkObj = Dark("DarkObj");
		end.snowObj = Game.Object("Snow", typeof(I_Intro_DeleteSnow));
		Game.Object("setting_mainOpening", typeof(MeshRenderer));
		Game.Object("CenterPosInSetting");
		Dark("DarkObjForSetting");
		Dark("DarkObjToMenu");
		// Setting stops here with an AutoPlay object; everything after it exists only in I_INTRO.
		if (!intro) { Game.Object("AutoPlay", typeof(AutoPlay)); return; }
		Game.Object("Stars", typeof(I_Intro_Stars_Show));
		oc.owl = Anim("owl");
		oc.owl.gameObject.AddComponent<I_Intro_OwlEvent>();
		Game.Object("Audio_Music", typeof(AudioSource), typeof(I_Intro_music));
		Anim("PanSpeed");
		oc.pan = Anim("Pan");
		oc.pan.gameObject.AddComponent<AudioSource>();
		I_Intro_PanEvent pan = oc.pan.gameObject.AddComponent<I_Intro_PanEvent>();
		pan.introMusic = GameObject.Find("Audio_Music");
		pan.buttonInSettting = oc.buttonInSetting;
		GameObject skip = Game.Box("Skip_Root", new Vector3(3, -3, 0));
		skip.AddComponent<MeshRenderer>();
		// Skip_Root is both the touch target and the button, and the SkipButton child is what the
		// skip test expects to see while the touch is down.
		skip.AddComponent<I_Intro_SkipButton>().button = skip;
		Game.Object("SkipButton", typeof(MeshRenderer)).transform.parent = skip.transform;
		Game.Object("SkipButtonMessage").transform.parent = skip.transform;
	}

	/// <summary>
	/// Registers both house scenes and the empty ones they may load, loads the given scene and
	/// steps one frame.
	/// </summary>
	internal static void Load(string scene)
	{
		Host.RegisterScene("I_INTRO", () => BuildHouses(true));
		Host.RegisterScene("Setting", () => BuildHouses(false));
		foreach (string name in new[] { "Menu", "Ending", "EndingSnow", "Setting_Snow" }) Host.RegisterScene(name, () => { });
		Host.LoadScene(scene, false);
		Host.Step();
	}

	[Fact]
	public void IntroNarratesInTheChosenLanguageThenOpensTheHouses()
	{
		Game.Reset();
		PlayerPrefs.SetString("LangSays", "DE");
		Load("I_INTRO");
		GameObject pan = GameObject.Find("Pan");
		pan.SendMessage("StartIntro");
		// The language stored as LangSays picks the narration clip, INTRO_DE_FINAL, and de(Clone)
		// is instantiated along with the intro root.
		Assert.True(Game.Saw("audio Pan: INTRO_DE_FINAL"));
		Assert.True(Game.Saw("audio Audio_Music: (no clip)"));
		Assert.True(GameObject.Find("de(Clone)") && GameObject.Find("Intro_Root_Normal(Clone)"));
		// The houses stay hidden while the narration runs.
		Assert.False(GameObject.Find("TouchArea/Houses"));
		pan.SendMessage("FadeOutSkipIntro");
		Assert.True(I_Intro_PanEvent.Isendintro);
		pan.SendMessage("IntroEnd");
		Host.Run(1.1f);
		// A destroyed object converts to false, so this checks that Pan, and the skip button with
		// it, are gone 1.1 s after IntroEnd.
		Assert.False(pan);
		Assert.False(GameObject.Find("Skip_Root"));
		Assert.True(GameObject.Find("TouchArea/Houses"));
		Assert.True(GameObject.Find("buttonInSetting"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SkipBrightensTheHousesAndEndsTheIntro()
	{
		Game.Reset();
		Load("I_INTRO");
		GameObject pan = GameObject.Find("Pan"), skip = GameObject.Find("Skip_Root");
		// Kept because Pan is destroyed before this volume is checked.
		AudioSource narration = pan.audio;
		pan.SendMessage("StartIntro");
		// While the touch is down the pressed image shows; the skip itself happens when the touch
		// ends.
		Input.FeedTouch(TouchPhase.Began, Game.ScreenPoint(skip));
		Host.Step();
		Assert.True(GameObject.Find("Skip_Root/SkipButton"));
		Input.FeedTouch(TouchPhase.Ended, Game.ScreenPoint(skip));
		Host.Step();
		// The skip brightens all eight houses at once, stops the wind and starts the fire sound.
		foreach (string house in new[] { "bear", "snake", "elephant", "flea", "lion", "rabbit", "seal", "setting" })
			Assert.True(Game.Saw("anim " + house + ": Bright"));
		Assert.True(Game.Saw("anim PanSpeed: WindStop"));
		Assert.True(Game.Saw("audio Intro_Fire_01: (no clip)"));
		Assert.True(GameObject.Find("buttonInSetting"));
		Host.Run(0.6f);
		// By 0.6 s the narration is silent and both Pan and the owl are destroyed.
		Assert.Equal(0f, narration.volume);
		Assert.False(pan);
		Assert.False(GameObject.Find("owl"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Turns every animal's light Off; seventh = false leaves the seal's on, so one of the seven
	/// animals A to G still shines.
	/// </summary>
	internal static void LightsOff(bool seventh)
	{
		A_BEARPlay.s_estatusLight = B_SNAKEPlay.s_estatusLight = C_ELEPHANTPlay.s_estatusLight = D_FLEAPlay.s_estatusLight = ELightStatus.Off;
		E_LIONPLay.s_estatusLight = F_RABBITPlay.s_estatusLight = M_MonkeyPlay.s_estatusLight = N_PigPlay.s_estatusLight = O_FishPlay.s_estatusLight = ELightStatus.Off;
		G_SEALPlay.s_estatusLight = seventh ? ELightStatus.Off : ELightStatus.On;
	}

	[Fact]
	public void HousesShowTheirLightsAndNoEndingWhileOneIsOn()
	{
		Game.Reset();
		LightsOff(false);
		Load("Setting");
		// After 10 s a house whose light is off plays Dark and the seal's does not; the monkey and
		// fish houses' bright renderers are off, and no ending has started.
		Host.Run(10);
		Assert.True(Game.Saw("anim bear: Dark"));
		Assert.False(Game.Saw("anim seal: Dark"));
		Assert.False(GameObject.Find("monkey_hammock_bright").renderer.enabled);
		Assert.False(GameObject.Find("fish_bowl_bright").renderer.enabled);
		Assert.True(GameObject.Find("TouchArea/Houses"));
		Assert.False(I_Intro_OpenCollider.isendding);
		Assert.False(Game.Saw("scene Ending (additive)"));
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EndingStartsWhenEverySevenLightIsOff(bool snow)
	{
		Game.Reset();
		LightsOff(true);
		// Snowfall picks the snow variant: Setting_Snow is loaded additively instead of
		// Setting_Root_Normal being instantiated.
		if (snow) J_MENU_Control.snowState = J_MENU_Control.Snow.Snowfall;
		Load("Setting");
		Assert.Equal(snow, Game.Saw("scene Setting_Snow (additive)"));
		Assert.Equal(!snow, (bool)GameObject.Find("Setting_Root_Normal(Clone)"));
		GameObject cam = GameObject.Find("Main Camera");
		// With all seven lights off the ending starts on load: TouchArea is destroyed and the fire
		// plays Fireout.
		Assert.True(I_Intro_OpenCollider.isendding);
		Assert.False(GameObject.Find("TouchArea"));
		Assert.True(Game.Saw("anim Intro_Fire_01: Fireout"));
		GameObject.Find("Intro_Fire_01").SendMessage("StartFireOut");
		Input.FeedKey(KeyCode.Escape);	// no pause panel: TouchArea is gone
		Host.Run(0.3f);
		// 0.3 s later the fire light is clear, the opening picture has a texture only with snow,
		// the outro clip heard with no language stored is OUTRO_UK_FINAL, and the settings button
		// is gone.
		Assert.Equal(0f, GameObject.Find("FireLight").renderer.material.color.a);
		Assert.Equal(snow, GameObject.Find("setting_mainOpening").renderer.material.mainTexture != null);
		Assert.True(Game.Saw("audio StartEnding: OUTRO_UK_FINAL"));
		Assert.False(GameObject.Find("buttonInSetting"));
		// After 9 more seconds the matching ending scene is loaded additively, the Snow object is
		// destroyed only with snow, the camera is tagged Finish and SettingRoot is destroyed.
		Host.Run(9);
		Assert.True(Game.Saw(snow ? "scene EndingSnow (additive)" : "scene Ending (additive)"));
		Assert.Equal(snow, !GameObject.Find("Snow"));
		Assert.Equal("Finish", cam.tag);
		Assert.False(GameObject.Find("SettingRoot"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WithThePurchaseTheEndingWaitsForAllTenLights()
	{
		PurchaseTests.Buy();
		LightsOff(true);
		// With the purchase the monkey counts too, so its light alone holds the ending back though
		// all seven are off; turning it off and reloading starts the ending.
		M_MonkeyPlay.s_estatusLight = ELightStatus.On;
		Load("Setting");
		Host.Run(1);
		Assert.False(I_Intro_OpenCollider.isendding);
		M_MonkeyPlay.s_estatusLight = ELightStatus.Off;
		Load("Setting");
		Assert.True(I_Intro_OpenCollider.isendding);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HouseTapOpensItsAnimal()
	{
		Game.Reset();
		Load("Setting");
		Host.RegisterScene("Pig", () => { });
		Host.Run(1);
		Game.Touch(GameObject.Find("goPig"));
		Assert.Equal("Pig", Application.loadedLevelName);
		// goPig opens the Pig scene and leaves 9 in Scenenum.
		Assert.Equal(9, I_Intro_SceneSelection.Scenenum);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Opens the pause panel on a fresh Setting, by the settings button or by the back key, checks
	/// that the game is paused with the houses hidden, and returns the panel: the first child under
	/// CenterPosInSetting.
	/// </summary>
	static GameObject OpenPause(bool backKey = false)
	{
		Game.Reset();
		Load("Setting");
		Host.Run(1);
		if (backKey)
		{
			// Nothing opens until the intro's end sets Isdeviceback.
			Input.FeedKey(KeyCode.Escape);
			Host.Step();
			Assert.False(I_Intro_SceneSelection.Ispause);
			I_Intro_SceneSelection.Isdeviceback = true;
			Input.FeedKey(KeyCode.Escape);
		}
		else Game.Touch(GameObject.Find("buttonInSetting"));
		Host.Step();
		Assert.True(I_Intro_SceneSelection.Ispause);
		Assert.False(GameObject.Find("TouchArea/Houses"));
		return GameObject.Find("CenterPosInSetting").transform.GetChild(0).gameObject;
	}

	[Fact]
	public void PauseThenMenu()
	{
		OpenPause();
		Game.Touch(GameObject.Find("menu_"));
		// Choosing menu disables resume_'s collider at once, and Menu is loaded by 1.2 s.
		Assert.False(GameObject.Find("resume_").collider.enabled);
		Host.Run(1.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		// In the next Setting, once the next intro has ended, the back key opens the panel again.
		Load("Setting");
		Host.Run(1);
		I_Intro_SceneSelection.Isdeviceback = true;
		Input.FeedKey(KeyCode.Escape);
		Host.Step();
		// Exactly one panel sits under CenterPosInSetting after the key.
		Assert.Equal(1, GameObject.Find("CenterPosInSetting").transform.childCount);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BackKeyOpensThePause()
	{
		Assert.True(OpenPause(true));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseThenResumeByButtonOrBackKey()
	{
		GameObject panel = OpenPause();
		Host.Run(1);
		// While paused, DarkObjForSetting dims to alpha 0.3 within 1 s; it is clear again about
		// 2.1 s after resume.
		Assert.Equal(0.3f, GameObject.Find("DarkObjForSetting").renderer.material.color.a, 3);
		Game.Touch(GameObject.Find("resume_"));
		Host.Run(1.1f);
		// 1.1 s after resume the panel is destroyed, the pause flag cleared and the houses shown.
		Assert.False(panel);
		Assert.False(I_Intro_SceneSelection.Ispause);
		Assert.True(GameObject.Find("TouchArea/Houses"));
		Host.Run(1);
		Assert.Equal(0f, GameObject.Find("DarkObjForSetting").renderer.material.color.a);
		Game.Touch(GameObject.Find("buttonInSetting"));
		// The new panel is taken right after the button touch, so its destruction by Escape can be
		// checked.
		panel = GameObject.Find("CenterPosInSetting").transform.GetChild(0).gameObject;
		Host.Step();
		Input.FeedKey(KeyCode.Escape);
		Host.Run(1.1f);
		Assert.False(panel);
		Assert.False(I_Intro_SceneSelection.Ispause);
		Assert.True(GameObject.Find("TouchArea/Houses"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The owl carries K_Ending with the owl and bulbs Animators, DarkObj targets the owl, and
	/// TryAgain gets its active-button renderer.
	/// </summary>
	static void BuildEnding()
	{
		Game.Camera();
		GameObject owl = Game.Object("Ending_owl_01", typeof(AudioSource));
		K_Ending ending = owl.AddComponent<K_Ending>();
		ending.owlAn = Anim("owl");
		ending.bulbsAn = Anim("bulbs");
		Game.Object("DarkObj", typeof(MeshRenderer), typeof(AudioSource)).AddComponent<H_UI_DarkObj>().target = owl;
		Game.Object("TryAgain").AddComponent<K_Ending_TryAgain>().buttonActive = Game.Object("ButtonActive").AddComponent<MeshRenderer>();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EndingPlaysAgainToMenuByTapOrBackKey(bool backKey)
	{
		Game.Reset();
		PlayerPrefs.SetString("LangWords", "de");
		LightsOff(true);
		// The tap run starts from a stored EndingState of 1, the back-key run from 4.
		PlayerPrefs.SetInt("EndingState", backKey ? 4 : 1);
		J_MENU_ScreenState.screenState = 2;
		// Both flags are set as the ending scene finds them; the return to Menu is expected to
		// clear both.
		J_MENU_Control.isautoplay = I_Intro_OpenCollider.isendding = true;
		Host.RegisterScene("Ending", BuildEnding);
		Host.RegisterScene("Menu", () => { });
		Host.LoadScene("Ending", false);
		Host.Run(19.1f);
		Assert.True(Game.Saw("anim bulbs: bulbsGlint"));
		// The owl's Animator gets the stored value, and the stored value advances: 1 becomes 2 and
		// 4 becomes 1.
		Assert.Equal(backKey ? 4 : 1, GameObject.Find("owl").GetComponent<Animator>().GetInteger("EndingState"));
		Assert.Equal(backKey ? 1 : 2, PlayerPrefs.GetInt("EndingState"));
		Host.Run(5);
		Assert.True(Game.Saw("audio DarkObj: (no clip)"));
		GameObject again = GameObject.Find("playagain_de(Clone)");
		// The play-again button is the prefab for the LangWords language, de, scaled to 1.5.
		Assert.Equal(new Vector3(1.5f, 1.5f, 1), again.transform.localScale);
		// A press is either Escape followed by one frame or a tap on the play-again button.
		System.Action press = () => { if (backKey) { Input.FeedKey(KeyCode.Escape); Host.Step(); } else Game.Touch(again); };
		press();
		Host.Run(2.1f);
		// The first press does not leave: 2.1 s later Ending is still loaded.
		Assert.Equal("Ending", Application.loadedLevelName);
		Host.Run(1.5f);
		press();
		Host.Run(2.1f);
		// A second press 1.5 s later loads Menu within 2.1 s, clearing autoplay and the ending
		// flag and turning all ten lights back on.
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(J_MENU_Control.isautoplay || I_Intro_OpenCollider.isendding);
		foreach (ELightStatus light in new[] { A_BEARPlay.s_estatusLight, B_SNAKEPlay.s_estatusLight, C_ELEPHANTPlay.s_estatusLight, D_FLEAPlay.s_estatusLight, E_LIONPLay.s_estatusLight,
			F_RABBITPlay.s_estatusLight, G_SEALPlay.s_estatusLight, M_MonkeyPlay.s_estatusLight, N_PigPlay.s_estatusLight, O_FishPlay.s_estatusLight })
			Assert.Equal(ELightStatus.On, light);
		Assert.Empty(Host.Errors);
	}
}

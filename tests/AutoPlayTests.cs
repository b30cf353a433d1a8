/*
 * xUnit scenarios that drive auto-play through real scene loads by advancing Host time and reading
 * the results. Scenes registers a builder for every scene name: empty ones for the animals, and
 * ones for I_INTRO, Setting, Lion and Rabbit that create just the named objects their scripts look
 * up. Each test resets the game, sets the static flags and the number queue
 * I_Intro_PanEvent.newnum, and loads a scene. It then checks which scene is loaded, what is left
 * in the queue and whether a stop button has been spawned. PlayToSleep sends the animation events
 * an animator would send, so an animal scene can run on to its sleep step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AutoPlayTests
{
	/// <summary>
	/// Kept as a reference so the test can check it while it is inactive, when looking it up by
	/// name could fail.
	/// </summary>
	static GameObject s_goFirework;
	/// <summary>
	/// Every animal gets an empty builder so any number taken from the queue has a scene to load.
	/// Lion and Rabbit are registered again below with their contents.
	/// </summary>
	static readonly string[] s_animals = { "Bear", "Snake", "Elephant", "Flea", "Lion", "Rabbit", "Seal", "Monkey", "Pig", "Fish" };

	static void Scenes()
	{
		foreach (string name in s_animals) Host.RegisterScene(name, () => { });
		Host.RegisterScene("I_INTRO", () =>
		{
			Game.Camera().gameObject.AddComponent<I_Intro_SceneSelection>();
			Game.Object("pan", typeof(AudioSource), typeof(I_Intro_PanEvent));
			Game.Object("Deletescene", typeof(I_Intro_Delete));
		});
		Host.RegisterScene("Setting", () =>
		{
			Game.Camera().gameObject.AddComponent<I_Intro_SceneSelection>();
			Game.Object("AutoPlay", typeof(AutoPlay));
			Game.Object("Deletescene", typeof(DeleteAnimalScene));
			Game.Object("StopAutoPlayPos").transform.position = new Vector3(-3, 3, 0);
			// Its collider's enabled flag is what the first test reads to see whether Setting
			// still accepts a tap.
			Game.Box("buttonInSetting", new Vector3(3, 3, 0)).AddComponent<MeshRenderer>();
			Game.Object("CenterPosInSetting");
			Game.Object("DarkObjForSetting", typeof(MeshRenderer), typeof(H_UI_DarkObj));
			// Starts hidden under TouchArea. A stop in Setting is expected to show it, found by
			// the path TouchArea/houses.
			GameObject goHouses = Game.Box("houses", Vector3.zero);
			goHouses.transform.parent = Game.Object("TouchArea").transform;
			goHouses.SetActive(false);
		});
		Host.RegisterScene("Lion", () =>
		{
			Animal("Lion_aniFbx01", typeof(E_LIONPLay));
			Game.Object("Lion_tailBG01", typeof(Animator));
			Game.Object("goGlowing", typeof(MeshRenderer));
		});
		Host.RegisterScene("Rabbit", () =>
		{
			Animal("Rabbit_fbxExport", typeof(F_RABBITPlay));
			Game.Object("planeGlowing", typeof(MeshRenderer));
			foreach (string name in new[] { "Extra_StarC5p", "fire" }) Game.Object(name, typeof(MeshRenderer));
			s_goFirework = Game.Object("Extra_Firework", typeof(MeshRenderer));
			Game.Box("goRabbit", new Vector3(0, -3, 0));
		});
	}

	/// <summary>What every animal scene holds beside its own objects: camera, fade, home and stop places.</summary>
	internal static void Animal(string name, System.Type play)
	{
		Game.Camera();
		Game.Object(name, typeof(Animator), play);
		Game.Object("DarkObj", typeof(MeshRenderer), typeof(H_UI_DarkObj));
		Game.Object("goPlaceHome", typeof(HomeTrigger));
		Game.Object("StopButton4To3");
		GameObject go4b3 = Game.Object("4:3");
		Game.Box("arrow_up_arrow_up", new Vector3(5, 0, 0)).transform.parent = go4b3.transform;
		Game.Box("arrow_down_arrow_down", new Vector3(6, 0, 0)).transform.parent = go4b3.transform;
	}

	/// <summary>The host's part while a scene auto-plays: each time the idle clip begins, its event
	/// goes out, until the last step has switched the light off; then the sleep clip's event.</summary>
	static void PlayToSleep(string animal, string idle, string sleep)
	{
		GameObject goAnimal = GameObject.Find(animal);
		// Four idle-clip starts 2.1 s apart, each a step of the auto-play sequence. By the end the
		// animal must be in a state whose name begins with startSleep.
		for (int i = 0; i < 4; i++)
		{
			goAnimal.SendMessage("animBegin", idle);
			Host.Run(2.1f);
		}
		Assert.StartsWith("startSleep", goAnimal.GetComponent<Animator>().currentState);
		goAnimal.SendMessage("animBegin", sleep);
	}

	static GameObject StopIn(string anchor)
	{
		Transform t = GameObject.Find(anchor).transform;
		// Exactly one child, an instance of EN_Stop_Root. A second spawn or none fails here.
		Assert.Equal(1, t.childCount);
		Assert.Equal("EN_Stop_Root(Clone)", t.GetChild(0).name);
		return t.GetChild(0).gameObject;
	}

	[Fact]
	public void AutoPlayRunsFromTheIntroThroughTheAnimalsBackToSetting()
	{
		Game.Reset();
		Scenes();
		UnityEngine.Random.s_random = new System.Random(17);	// newnum starts 5 (Lion), 6 (Rabbit), 4 (Flea)
		J_MENU_Control.isautoplay = true;
		Host.LoadScene("I_INTRO", false);
		Host.Step();
		// After the first step the queue holds each of 1 to 7 once, in drawn order.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, I_Intro_PanEvent.newnum.OrderBy(n => n));

		GameObject.Find("pan").SendMessage("FadeOutSkipIntro");
		// The load lands between 1.9 s and 2.1 s after FadeOutSkipIntro.
		Host.Run(1.9f);
		Assert.Equal("I_INTRO", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Lion", Application.loadedLevelName);
		// The first drawn number, 5, has been taken for Lion. As the later asserts show, 6 gives
		// Rabbit and 4 gives Flea, so numbers index s_animals from one.
		Assert.Equal(new[] { 6, 4, 1, 7, 2, 3 }, I_Intro_PanEvent.newnum);
		Host.Step();
		StopIn("StopButton4To3");

		PlayToSleep("Lion_aniFbx01", "Idle", "sleep");
		Assert.True(Game.Saw("anim Lion_aniFbx01: tap3 0"));
		Assert.Equal(ELightStatus.Off, E_LIONPLay.s_estatusLight);
		// Once the light is off the scene returns to Setting within 5.2 s.
		Host.Run(5.2f);
		Assert.Equal("Setting", Application.loadedLevelName);

		Host.Run(0.4f);
		// The stop button shows up under its anchor within 0.4 s of Setting loading, while
		// buttonInSetting still takes taps.
		StopIn("StopAutoPlayPos");
		Assert.True(GameObject.Find("buttonInSetting").collider.enabled);
		// About 3.1 s into Setting the next number, 6, is taken and the button stops taking taps.
		// Rabbit follows 2 s later.
		Host.Run(2.7f);
		Assert.Equal(new[] { 4, 1, 7, 2, 3 }, I_Intro_PanEvent.newnum);
		Assert.False(GameObject.Find("buttonInSetting").collider.enabled);
		Host.Run(2f);
		Assert.Equal("Rabbit", Application.loadedLevelName);

		Host.Step();
		Game.Touch(GameObject.Find("goRabbit"));	// a tap in auto-play hides the rocket's fire
		Assert.False(s_goFirework.activeSelf);
		PlayToSleep("Rabbit_fbxExport", "idle", "SleepLoop1");
		Assert.True(s_goFirework.activeSelf);	// the auto-played rocket step shows it again
		Assert.Equal(ELightStatus.Off, F_RABBITPlay.s_estatusLight);
		Host.Run(4.2f);
		Assert.Equal("Setting", Application.loadedLevelName);
		Host.Run(5.2f);
		// Read from the records, since the Flea builder is empty.
		Assert.True(Game.Saw("scene Flea"));
		Assert.Equal(new[] { 1, 7, 2, 3 }, I_Intro_PanEvent.newnum);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StopInAnAnimalSceneKeepsTheSceneAndShowsHome()
	{
		Game.Reset();
		Scenes();
		J_MENU_Control.isautoplay = true;
		Host.LoadScene("Lion", false);
		Host.Step();
		GameObject goStop = StopIn("StopButton4To3");
		Assert.Equal(1.45f, goStop.transform.localScale.x, 3);	// Lion on a 4:3 tablet
		// Auto-play hides the 4:3 home group, so looking it up by name fails.
		Assert.False(GameObject.Find("4:3"));
		PlayToSleep("Lion_aniFbx01", "Idle", "sleep");
		Host.Run(1f);

		Game.Touch(goStop);
		Assert.False(J_MENU_Control.isautoplay);
		Assert.False(goStop.activeSelf);
		// After the stop the home group is back and reachable by its path.
		Assert.True(GameObject.Find("4:3/arrow_up_arrow_up"));
		// Six seconds on, the scene has still not returned.
		Host.Run(6f);
		Assert.Equal("Lion", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StopInSettingOpensTheHousesAndLoadsNoMore()
	{
		foreach (float wait in new[] { 1f, 4f })	// before the next number is taken, and while its load waits
		{
			Game.Reset();
			Scenes();
			J_MENU_Control.isautoplay = true;
			I_Intro_SceneSelection.IsSetting = true;
			// Two numbers queued, so the count after the wait shows whether one was taken.
			I_Intro_PanEvent.newnum.AddRange(new[] { 3, 1 });
			Host.LoadScene("Setting", false);
			Host.Run(wait);

			Game.Click(StopIn("StopAutoPlayPos"));
			Assert.False(J_MENU_Control.isautoplay);
			Assert.False(GameObject.Find("StopAutoPlayPos"));
			Assert.True(GameObject.Find("TouchArea/houses"));
			Host.Run(6f);
			Assert.Equal("Setting", Application.loadedLevelName);
			// With 1 s waited nothing has been taken and 2 remain. With 4 s one was already taken
			// and 1 remains, yet the stop still keeps Setting loaded.
			Assert.Equal(wait < 3 ? 2 : 1, I_Intro_PanEvent.newnum.Count);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void NoAnimalLoadsOnceTheEndingHasBegun()
	{
		Game.Reset();
		Scenes();
		// With isendding set as well, 6 s in Setting load nothing and leave the queue alone.
		J_MENU_Control.isautoplay = I_Intro_SceneSelection.IsSetting = I_Intro_OpenCollider.isendding = true;
		I_Intro_PanEvent.newnum.AddRange(new[] { 5, 6 });
		Host.LoadScene("Setting", false);
		Host.Run(6f);
		Assert.Equal("Setting", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseInSettingHoldsAutoPlayUntilItResumes()
	{
		Game.Reset();
		Scenes();
		J_MENU_Control.isautoplay = I_Intro_SceneSelection.IsSetting = true;
		I_Intro_PanEvent.newnum.AddRange(new[] { 5, 6 });
		Host.LoadScene("Setting", false);
		Host.Run(1f);
		// A tap on buttonInSetting pauses auto-play. The stop button is hidden, and for 6 s no
		// number is taken.
		Game.Touch(GameObject.Find("buttonInSetting"));
		GameObject goStop = StopIn("StopAutoPlayPos");
		Assert.False(goStop.activeSelf);
		Host.Run(6f);
		Assert.Equal("Setting", Application.loadedLevelName);
		Assert.Equal(2, I_Intro_PanEvent.newnum.Count);

		// Escape resumes. The stop button is back within 1.1 s and Lion, number 5, loads within
		// 4.2 s more.
		Input.FeedKey(KeyCode.Escape);
		Host.Run(1.1f);
		Assert.True(goStop.activeSelf);
		Host.Run(4.2f);
		Assert.Equal("Lion", Application.loadedLevelName);
		Assert.Equal(new[] { 6 }, I_Intro_PanEvent.newnum);
		Assert.Empty(Host.Errors);
	}
}

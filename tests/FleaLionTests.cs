/*
 * Tests the Flea and Lion scenes, built by one Load helper that lays out tap boxes, the home
 * arrows and an animal whose audio component gets a clip named after each field, so every sound
 * can be checked by field name. Tap touches a box and returns the animal's new Animator state,
 * Begin plays the part of a clip's start event, and Heard looks for the audio record. The tests
 * walk the tap sequences, the sleep and good-night path, Flea's bubbles and its Unexpected clip,
 * and key A putting an animal to sleep, which a reload keeps.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class FleaLionTests
{
	/// <summary>
	/// Set anew by the scene builder on each load to that scene's animal.
	/// </summary>
	static GameObject s_animal;

	/// <summary>Loads the Flea or Lion scene as the scripts find it, plus an empty Setting scene.</summary>
	static void Load(string scene, string animal, string play, string brightTag, System.Action extra, params string[] boxes)
	{
		Host.RegisterScene("Setting", () => { });
		Host.RegisterScene(scene, () =>
		{
			Game.Camera();
			Game.Object("DarkObj", typeof(MeshRenderer), typeof(H_UI_DarkObj));
			Game.Object("goGlowing", typeof(MeshRenderer));
			GameObject bright = Game.Object("bright", typeof(MeshRenderer));
			bright.tag = brightTag;
			bright.renderer.sharedMaterial.mainTexture = new Texture2D(2, 2) { name = scene.ToLower() + "_bright" };
			// The boxes sit in a row at y = -3, 1.5 apart from x = -5: for Flea goLight at -5,
			// goFlea1 at -3.5, and so on to goBack at 1.
			for (int i = 0; i < boxes.Length; i++) Game.Box(boxes[i], new Vector3(-5 + 1.5f * i, -3, 0));
			GameObject home = Game.Object("goPlaceHome"), g43 = Game.Object("4:3");
			g43.transform.parent = home.transform;
			Game.Box("arrow_up_arrow_up", new Vector3(0, 3, 0)).transform.parent = g43.transform;
			Game.Box("arrow_down_arrow_down", new Vector3(1, 3, 0)).transform.parent = g43.transform;
			s_animal = Game.Object(animal, typeof(Animator), typeof(AudioSource), typeof(audioCommon));
			audioCommon common = s_animal.GetComponent<audioCommon>();
			common.m_prefixGoodNight = scene;
			common.m_asBG = s_animal.AddComponent<AudioSource>();
			common.clip_bg = new AudioClip { name = "bg" };
			common.m_acLightSwitch = new AudioClip { name = "switch" };
			// The audio type's name comes from the play name: D_FLEAPlay gives D_FLEAAudio, and
			// E_LIONPLay, spelled with PLay, gives E_LIONAudio through the second Replace.
			Component audio = s_animal.AddComponent(play.Replace("Play", "Audio").Replace("PLay", "Audio"));
			// Each public instance field declared on that type is filled: an AudioClip field gets
			// a clip named after the field, such as m_acIdle, and any other field gets the
			// animal's AudioSource.
			foreach (FieldInfo f in audio.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				f.SetValue(audio, f.FieldType == typeof(AudioClip) ? new AudioClip { name = f.Name } : (object)s_animal.audio);
			// The play component is added only after its audio component has been filled in.
			s_animal.AddComponent(play);
			home.AddComponent<HomeTrigger>().m_goNotifyLoadNext = s_animal;
			extra();
		});
		Host.LoadScene(scene, false);
		Host.Step();
	}
	static void LoadFlea()
	{
		Load("Flea", "flea_an01", "D_FLEAPlay", "BrightFlea", () => { for (int i = 1; i <= 3; i++) Game.Object("Flea1_bright_Bubbles" + i + "p"); },
			"goLight", "goFlea1", "goFlea2", "goFlea3", "goBack");
	}
	static void LoadLion()
	{
		Load("Lion", "Lion_aniFbx01", "E_LIONPLay", "BrightLion", () =>
		{
			Game.Object("Lion_tailBG01", typeof(Animator));
			for (int i = 0; i < 2; i++) Game.Object("star" + i).tag = "WagonLightStar";
		}, "goLight", "goLion", "goBack", "goBall");
	}

	/// <summary>
	/// With no name it reads the animal's own Animator.
	/// </summary>
	static string State(string name = null) { return GameObject.Find(name ?? s_animal.name).GetComponent<Animator>().currentState; }
	static string Tap(string name) { Game.Touch(GameObject.Find(name)); return State(); }
	/// <summary>The clip of a state begins (the controller moves there first if it is elsewhere) and sends its event.</summary>
	static void Begin(string state)
	{
		// Play is skipped when the controller is already in the state, e.g. one just reached by a
		// tap.
		if (State() != state) s_animal.GetComponent<Animator>().Play(state);
		s_animal.SendMessage("animBegin", state);
	}
	static bool Heard(string clip) { return Game.Saw("audio " + s_animal.name + ": " + clip); }
	static string Texture() { return GameObject.Find("bright").renderer.material.mainTexture.name; }

	/// <summary>Light off, good night after the given delay, then back to Setting after 2.1 s.</summary>
	static void SleepAndReturn(string goToSleep, float goodNight, string scene)
	{
		// The light tap sends the animal to its go-to-sleep state, swaps the bright texture for
		// the dark one, e.g. flea_bright to flea_dark, and clears the glow.
		Assert.Equal(goToSleep, Tap("goLight"));
		Assert.Equal(scene.ToLower() + "_dark", Texture());
		Assert.Equal(0f, GameObject.Find("goGlowing").renderer.material.GetColor("_TintColor").a);
		Begin(goToSleep);
		Assert.True(Heard("switch"));
		// The good-night clip must not have played 0.1 s before goodNight and must have played 0.1
		// s after; for Flea that is 7.9 and 8.1 s after the switch.
		Host.Run(goodNight - 0.1f);
		Assert.False(Heard(scene + "_" + J_MENUPlay.getLangSays()));
		Host.Run(0.2f);
		Assert.True(Heard(scene + "_" + J_MENUPlay.getLangSays()));
		Tap("goBack");
		Tap("goBack");
		Assert.True(I_Intro_SceneSelection.IsSetting);
		// 1.9 s after the back taps the scene is still loaded and DarkObj more than half covers
		// it; by 2.1 s Setting is loaded.
		Host.Run(1.9f);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.True(GameObject.Find("DarkObj").renderer.material.color.a > 0.5f);
		Host.Run(0.2f);
		Assert.Equal("Setting", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FleaTapsSleepsSaysGoodNightAndReturns()
	{
		Game.Reset();
		LoadFlea();
		Begin("Idle");
		Assert.True(Heard("m_acIdle"));
		for (int f = 1; f <= 3; f++)
			for (int t = 1; t <= 3; t++)
			{
				// Each flea cycles through its three taps: the third tap on goFlea2 gives F02_Tap3
				// and the clip m_acF2Tap3.
				Assert.Equal("F0" + f + "_Tap" + t, Tap("goFlea" + f));
				Begin(State());
				Assert.True(Heard("m_acF" + f + "Tap" + t));
			}
		SleepAndReturn("GoToSleep", 8f, "Flea");
	}

	[Fact]
	public void LionTapsSleepsSaysGoodNightAndReturns()
	{
		Game.Reset();
		LoadLion();
		string[] tail = { "tap1", "tap1", "tap3" };
		for (int t = 1; t <= 3; t++)
		{
			Assert.Equal("tap" + t, Tap("goLion"));
			// The tail runs its own states alongside: tap1, tap1 and tap3 for the lion's three
			// taps.
			Assert.Equal(tail[t - 1], State("Lion_tailBG01"));
			Begin(State());
			Assert.True(Heard("m_acTap" + t));
		}
		// After a ball tap, the next lion tap starts again at tap1.
		Assert.Equal("tap2", Tap("goBall"));
		Assert.Equal("tap1", Tap("goLion"));
		SleepAndReturn("startSleep", 5f, "Lion");
	}

	[Fact]
	public void FleaShowsBubbleThreeEveryThirdTimeAndTheUnexpectedAfterTenSleepingCounts()
	{
		Game.Reset();
		LoadFlea();
		GameObject[] bubbles = { GameObject.Find("Flea1_bright_Bubbles1p"), GameObject.Find("Flea1_bright_Bubbles2p"), GameObject.Find("Flea1_bright_Bubbles3p") };
		for (int n = 1; n <= 9; n++)
		{
			Tap("goFlea1");
			string shown = string.Concat(System.Array.ConvertAll(bubbles, b => b.activeSelf ? "1" : "0"));
			// Only taps 2, 5 and 8 show a bubble: on 2 and 5 exactly one of the first two, on 8
			// only the third. Game.Reset seeds Random with 1, yet either of the first two is
			// accepted.
			Assert.Contains(shown, n % 3 != 2 ? new[] { "000" } : n == 8 ? new[] { "001" } : new[] { "100", "010" });
		}
		Tap("goLight");
		// Once the light is off, a flea tap leaves the animal in GoToSleep.
		Assert.Equal("GoToSleep", Tap("goFlea2"));
		Begin("SleepLoop");
		for (int i = 1; i <= 4; i++)
		{
			// Sleeping taps cycle through fleas 2, 3, 1 and 2 for i = 1 to 4, each with its own
			// sleep state and that flea's Tap4 clip.
			Assert.Equal("SleepF0" + (i % 3 + 1) + "_Tap", Tap("goFlea" + (i % 3 + 1)));
			Begin(State());
			Assert.True(Heard("m_acF" + (i % 3 + 1) + "Tap4"));
			Begin("SleepLoop");
		}
		Assert.Equal("SleepLoop", State());
		// This next start of SleepLoop switches to Unexpected instead.
		Begin("SleepLoop");
		Assert.Equal("Unexpected", State());
		Begin("Unexpected");
		Assert.True(Heard("m_acUnexpected"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void KeyASleepsAndReturnsAndTheSceneReloadsAsleepAndDark()
	{
		Game.Reset();
		LoadLion();
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("WagonLightStar").Length);
		// Key A does what the light tap does and then leaves: the animal goes to sleep, the star
		// objects are destroyed and IsSetting is set.
		Input.FeedKey(KeyCode.A);
		Host.Step();
		Assert.Equal("startSleep", State());
		Assert.Empty(GameObject.FindGameObjectsWithTag("WagonLightStar"));
		Assert.True(I_Intro_SceneSelection.IsSetting);
		Host.Run(2.2f);
		Assert.Equal("Setting", Application.loadedLevelName);
		// Reloading without Game.Reset keeps the lion asleep: it starts in sleep with the dark
		// texture and no stars, and a tap plays blink with m_acTap4.
		LoadLion();
		Assert.Equal("sleep", State());
		Assert.Equal("lion_dark", Texture());
		Assert.Empty(GameObject.FindGameObjectsWithTag("WagonLightStar"));
		Assert.Equal("blink", Tap("goLion"));
		Begin("blink");
		Assert.True(Heard("m_acTap4"));
		// Key A works the same way on Flea, whose reload comes back in SleepLoop and dark.
		LoadFlea();
		Input.FeedKey(KeyCode.A);
		Host.Step();
		Assert.Equal("GoToSleep", State());
		Host.Run(2.2f);
		LoadFlea();
		Assert.Equal("SleepLoop", State());
		Assert.Equal("flea_dark", Texture());
		Assert.Empty(Host.Errors);
	}
}

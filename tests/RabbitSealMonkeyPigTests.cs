// Rabbit, Seal, Monkey and Pig scenes and snow mode, built as their scripts find them; the test
// sends the animation events the clips would send and taps through TouchContrl.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RabbitSealMonkeyPigTests
{
	/// <summary>
	/// The current scene's animal, replaced on each build. s_scene is the scene name Visit loads
	/// again.
	/// </summary>
	static GameObject s_an;
	static string s_scene;

	/// <summary>Registers and opens the scene: camera, DarkObj, goPlaceHome with its arrows, the glow, a bright object, goLight, goBack and the animal with its scripts and placeholder clips; extra adds the scene's own parts.</summary>
	static void Open(string scene, string animal, string prefix, Type play, Type voice, Action extra)
	{
		s_scene = scene;
		// With LangSays UK, the good-night clip LightOff waits for is prefix + "_UK".
		PlayerPrefs.SetString("LangSays", "UK");
		Host.RegisterScene("Setting", () => { });
		Host.RegisterScene(scene, () =>
		{
			Game.Camera();
			Game.Object("DarkObj", typeof(MeshRenderer), typeof(H_UI_DarkObj));
			GameObject home = Game.Object("4:3");
			Game.Box("arrow_up_arrow_up", Vector3.zero).transform.parent = home.transform;
			Game.Box("arrow_down_arrow_down", Vector3.zero).transform.parent = home.transform;
			Game.Object("planeGlowing", typeof(MeshRenderer));
			GameObject bright = Game.Object(prefix + "_bright", typeof(MeshRenderer));
			bright.tag = "Bright" + prefix;
			// Dark() expects this texture to be replaced by one named lower-case prefix + "_dark".
			bright.renderer.sharedMaterial.mainTexture = new Texture2D(2, 2) { name = prefix.ToLower() + "_bright" };
			Game.Box("goLight", new Vector3(-5, 3, 0));
			Game.Box("goBack", new Vector3(-5, -3, 0));
			s_an = Game.Object(animal, typeof(Animator), typeof(AudioSource), play, voice, typeof(audioCommon));
			AudioSource bg = Game.Object("BG", typeof(AudioSource)).audio;
			// Every AudioClip field gets a clip named after the field itself, so the asserts can
			// tell which field played, such as "m_acTap1". The field m_asBG gets the BG source,
			// and other AudioSource fields get the animal's own source.
			foreach (MonoBehaviour mb in s_an.GetComponents<MonoBehaviour>())
				foreach (var f in mb.GetType().GetFields())
					if (f.FieldType == typeof(AudioClip)) f.SetValue(mb, new AudioClip { name = f.Name });
					else if (f.FieldType == typeof(AudioSource)) f.SetValue(mb, f.Name == "m_asBG" ? bg : s_an.audio);
			s_an.GetComponent<audioCommon>().m_prefixGoodNight = prefix;
			// HomeTrigger is told which object to notify when the home arrow is used.
			Game.Object("goPlaceHome", typeof(HomeTrigger)).GetComponent<HomeTrigger>().m_goNotifyLoadNext = s_an;
			extra();
		});
		Visit();
	}

	/// <summary>
	/// Loads the same scene again. What the animal remembers between visits must survive this
	/// reload.
	/// </summary>
	static void Visit() { Host.LoadScene(s_scene, false); Host.Step(); }
	static T Get<T>() where T : Component { return s_an.GetComponent<T>(); }
	static void Tap(string name) { Game.Touch(GameObject.Find(name)); }
	static string Anim() { return Get<Animator>().currentState; }
	/// <summary>The controller moves on to a state, whose clip sends its animBegin.</summary>
	static void Begin(string state)
	{
		Get<Animator>().Play(state);
		s_an.SendMessage("animBegin", state);
	}
	/// <summary>
	/// Only clips played on the BG source appear with the "audio BG: " prefix.
	/// </summary>
	static void Heard(string clip) { Assert.Contains("audio BG: " + clip, Host.Records); }
	/// <summary>Taps the object and checks the state that plays and the clip its animBegin (named evt when the clip sends another name) picks.</summary>
	static void TapPlays(string name, string state, string clip, string evt = null)
	{
		Tap(name);
		Assert.Equal(state, Anim());
		s_an.SendMessage("animBegin", evt ?? state);
		Assert.Equal(clip, s_an.audio.clip == null ? null : s_an.audio.clip.name);
	}
	static bool Dark(string prefix) { return GameObject.Find(prefix + "_bright").renderer.material.mainTexture.name == prefix.ToLower() + "_dark"; }
	/// <summary>
	/// False both for a missing object and for one that GameObject.Find cannot see because it is
	/// inactive.
	/// </summary>
	static bool Shown(string name) { GameObject go = GameObject.Find(name); return go && go.renderer.enabled; }

	/// <summary>Light off: dark textures, glow hidden, the state, the switch now and the good night after the given delay, from the event named evt.</summary>
	static void LightOff(string prefix, string state, float goodNight, string evt = null)
	{
		Tap("goLight");
		Assert.True(Dark(prefix));
		Assert.False(GameObject.Find("planeGlowing"));
		Assert.Equal(state, Anim());
		s_an.SendMessage("animBegin", state);
		if (evt != null) Begin(evt);
		Heard("m_acLightSwitch");
		// The good night must not be heard 0.1 s before the given delay, but must be heard by 0.1
		// s after it.
		Host.Run(goodNight - 0.1f);
		Assert.DoesNotContain("audio BG: " + prefix + "_UK", Host.Records);
		Host.Run(0.2f);
		Heard(prefix + "_UK");
	}

	/// <summary>The home arrow clears the clips 1 s in and opens Setting; the next visit is dark and asleep, the switch's collider off where the scene says; goBack sets IsSetting and opens Setting after 2.1 s.</summary>
	static void ReturnAndBack(string prefix, string sleep, bool switchOff)
	{
		Tap("arrow_up_arrow_up");
		Host.Run(1.05f);
		Assert.Null(s_an.audio.clip);
		Assert.Null(GameObject.Find("BG").audio.clip);
		Host.Run(1.1f);
		Assert.Equal("Setting", Application.loadedLevelName);
		Visit();
		Assert.True(Dark(prefix));
		Assert.Equal(sleep, Anim());
		Assert.Equal(switchOff, !GameObject.Find("goLight").collider.enabled);
		// A fresh visit starts with IsSetting false, and goBack sets it.
		Assert.False(I_Intro_SceneSelection.IsSetting);
		Tap("goBack");
		Tap("goBack");
		Assert.True(I_Intro_SceneSelection.IsSetting);
		Host.Run(2f);
		Assert.Equal(s_scene, Application.loadedLevelName);
		Host.Run(0.12f);
		Assert.Equal("Setting", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	static void Rabbit()
	{
		// Adds the rabbit's tap targets and the hidden effects of the rocket tap.
		Open("Rabbit", "Rabbit_fbxExport", "Rabbit", typeof(F_RABBITPlay), typeof(F_RABBITAudio), () =>
		{
			Game.Box("goRabbit", new Vector3(2, 0, 0));
			Game.Box("goStars", new Vector3(4, 3, 0));
			Game.Object("Extra_StarC5p");
			Game.Object("Extra_Firework", typeof(MeshRenderer));
			Game.Object("fire", typeof(MeshRenderer));
			Game.Object("flame", typeof(MeshRenderer)).transform.parent = GameObject.Find("fire").transform;
		});
	}

	[Fact]
	public void RabbitTapsSleepsAndReturns()
	{
		Game.Reset();
		Rabbit();
		GameObject fire = GameObject.Find("fire"), firework = GameObject.Find("Extra_Firework"), star = GameObject.Find("Extra_StarC5p");
		TapPlays("goRabbit", "tap1_oneSwipe", "m_acTap1");
		TapPlays("goRabbit", "tap2_rocket", "m_acTap2");
		TapPlays("goRabbit", "tap3_fallingStars", "m_acTap3");
		// The first rocket leaves the fire, firework and star inactive with their renderers off.
		Assert.False(fire.activeSelf || firework.activeSelf || star.activeSelf);
		Assert.False(fire.GetComponentsInChildren<Renderer>(true).Any(r => r.enabled) || firework.renderer.enabled);
		TapPlays("goRabbit", "tap1_oneSwipe", "m_acTap1");
		TapPlays("goRabbit", "tap2_rocket", "m_acTap2");
		// The second rocket turns all of them on.
		Assert.True(fire.activeSelf && firework.activeSelf && star.activeSelf);
		Assert.True(fire.GetComponentsInChildren<Renderer>().All(r => r.enabled) && firework.renderer.enabled);
		// goStars plays the falling-stars tap too.
		TapPlays("goStars", "tap3_fallingStars", "m_acTap3");
		Host.Run(5f);
		Assert.True(GameObject.Find("planeGlowing"));
		// Light off starts startSleep, and the good night follows 6 s later. The switch keeps its
		// collider on the return.
		LightOff("Rabbit", "startSleep", 6f);
		Begin("SleepLoop1");
		ReturnAndBack("Rabbit", "SleepLoop1", false);
	}

	[Fact]
	public void RabbitSleepLoopsGoDeeperAndAreRemembered()
	{
		Game.Reset();
		Rabbit();
		Tap("goLight");
		Tap("goRabbit");
		// A tap right after the light goes off finds the rabbit still in startSleep.
		Assert.Equal("startSleep", Anim());
		Begin("SleepLoop1");
		TapPlays("goRabbit", "tap4", "m_acTap4");
		Visit();
		// The tap4 reaction in SleepLoop1 is remembered, so the next visit starts in SleepLoop2.
		// After tap5 in that loop, SleepLoop3 takes no more taps and is kept on later visits.
		Assert.Equal("SleepLoop2", Anim());
		TapPlays("goRabbit", "tap5", "m_acTap5");
		Begin("SleepLoop3");
		Tap("goRabbit");
		Assert.Equal("SleepLoop3", Anim());
		Visit();
		Assert.Equal("SleepLoop3", Anim());
		Assert.Empty(Host.Errors);
	}

	static void Seal()
	{
		Open("Seal", "Seal_an_01", "Seal", typeof(G_SEALPlay), typeof(G_SEALAudio), () =>
		{
			Game.Box("goSealBody1", new Vector3(2, 0, 0));
			Game.Object("BG_bright_Ball", typeof(MeshRenderer), typeof(SetVis));
			GameObject glass = Game.Object("Seal_Glass_BrokenGlass", typeof(MeshRenderer), typeof(SetVis));
			// The broken glass starts hidden, with its SetVis disabled.
			glass.renderer.enabled = glass.GetComponent<SetVis>().enabled = false;
		});
	}

	[Fact]
	public void SealTapsSleepsAndReturns()
	{
		Game.Reset();
		Seal();
		// The seal's clips send "Tap1" and so on rather than the state names, hence the evt
		// argument.
		TapPlays("goSealBody1", "Tap1_Barks", "m_acTap1", "Tap1");
		TapPlays("goSealBody1", "Tap2_Ball", "m_acTap2", "Tap2");
		TapPlays("goSealBody1", "Tap3_Ubody", "m_acTap3", "Tap3");
		TapPlays("goSealBody1", "Tap1_Barks", "m_acTap1", "Tap1");
		// The seal's switch goes dead right after light off, and the glow is gone 3 s later.
		LightOff("Seal", "GoToSleep", 2.2f);
		Assert.False(GameObject.Find("goLight").collider.enabled);
		Host.Run(3f);
		Assert.False(GameObject.Find("planeGlowing"));
		Begin("SleepLoop");
		TapPlays("goSealBody1", "Tap4_FootSlap", "m_acTap4", "Tap4");
		ReturnAndBack("Seal", "SleepLoop", true);
	}

	[Fact]
	public void SealBreaksTheBallOnceForGood()
	{
		Game.Reset();
		Seal();
		// The fifth tap plays Unexpected and enables the glass's SetVis.
		foreach (string state in new[] { "Tap1_Barks", "Tap2_Ball", "Tap3_Ubody", "Tap1_Barks", "Unexpected" }) { Tap("goSealBody1"); Assert.Equal(state, Anim()); }
		Assert.True(GameObject.Find("Seal_Glass_BrokenGlass").GetComponent<SetVis>().enabled);
		s_an.SendMessage("animBegin", "Unexpected");
		Assert.Equal("m_acUnexpected", s_an.audio.clip.name);
		// When Unexpected ends, the glass shows, the ball hides and the ball's SetVis is removed.
		s_an.SendMessage("animEnd", "Unexpected");
		Host.Step();
		Assert.True(Shown("Seal_Glass_BrokenGlass") && !Shown("BG_bright_Ball"));
		Assert.Null(GameObject.Find("BG_bright_Ball").GetComponent<SetVis>());
		Visit();
		Host.Step();
		Assert.True(Shown("Seal_Glass_BrokenGlass") && !Shown("BG_bright_Ball"));
		// After the ball breaks, the cycle skips Tap2_Ball: Tap1, Tap1, Tap3, Tap1, Tap3, Tap1.
		foreach (string state in new[] { "Tap1_Barks", "Tap1_Barks", "Tap3_Ubody", "Tap1_Barks", "Tap3_Ubody", "Tap1_Barks" }) { Tap("goSealBody1"); Assert.Equal(state, Anim()); }
		Assert.Empty(Host.Errors);
	}

	static void Monkey(params Action[] snow)
	{
		Open("Monkey", "monkey_ani", "Monkey", typeof(M_MonkeyPlay), typeof(M_MonkeyAudio), () =>
		{
			M_MonkeyPlay play = Get<M_MonkeyPlay>();
			Game.Box("goMonkeyBody", new Vector3(2, 0, 0));
			Game.Box("HammockCollider", new Vector3(4, -3, 0));
			Game.Object("monkey_coconut", typeof(Animator));
			play.starGlint = Game.Object("starGlint", typeof(MeshRenderer));
			play.bugbook = new[] { Game.Object("book") };
			play.bugmonkeybody = new[] { Game.Object("sweater", typeof(MeshRenderer)) };
			play.monkeyfoot = new[] { Game.Object("foot") };
			// The foot starts inactive; light off brings it back.
			play.monkeyfoot[0].SetActive(false);
			onLoadHat hat = Game.Object("hatLoader", typeof(onLoadHat)).GetComponent<onLoadHat>();
			// onLoadHat is set up with an old hat to remove, a hat prefab for the head, a sled for
			// sledPlace and a snow prefab. The test without snow expects only the old hat to
			// remain.
			hat.m_goToDestroy = new[] { Game.Object("oldHat") };
			hat.m_goHatLocate = Game.Object("head");
			hat.m_namePrefeb = "MonkeyHat";
			hat.m_namePrefebLoad = new[] { "Sled" };
			hat.m_goPrefebLocate = new[] { Game.Object("sledPlace") };
			hat.m_namePrefebSnow = "Snow/MonkeySnow";
			foreach (Action a in snow) a();
		});
	}

	[Fact]
	public void MonkeyTapsSleepsAndReturns()
	{
		Game.Reset();
		Monkey();
		Assert.Equal("idle", Anim());
		Assert.True(GameObject.Find("oldHat") && !GameObject.Find("MonkeyHat"));
		TapPlays("goMonkeyBody", "tap1_drum", "m_acTap1");
		TapPlays("goMonkeyBody", "tap2_belly", "m_acTap2");
		TapPlays("goMonkeyBody", "tap3_book", "m_acTap3");
		// The light-on cycle runs tap1, tap2, tap3, tap5, then back to tap1. The hammock plays
		// tap5 directly.
		TapPlays("goMonkeyBody", "tap5", "m_acTap5");
		TapPlays("goMonkeyBody", "tap1_drum", "m_acTap1");
		TapPlays("HammockCollider", "tap5", "m_acTap5");
		// Light off plays goToBed01 with a good night after 0.4 s, and it stops the coconut's
		// Animator.
		LightOff("Monkey", "goToBed01", 0.4f);
		Assert.True(GameObject.Find("foot"));
		Assert.False(GameObject.Find("monkey_coconut").GetComponent<Animator>().enabled);
		Begin("sleepLoop01");
		// A tap in sleepLoop01 moves on to goToBed02. A tap in sleepLoop02 plays tap4 and returns
		// to that loop.
		TapPlays("goMonkeyBody", "goToBed02", "m_acGoToSleep2");
		Begin("sleepLoop02");
		TapPlays("goMonkeyBody", "tap4", "m_acTap4");
		Begin("sleepLoop02");
		ReturnAndBack("Monkey", "sleepLoop02", false);
	}

	[Fact]
	public void MonkeyEveryThirdVisitWithTheLightOnIsUnexpected()
	{
		Game.Reset();
		Monkey();
		Visit();
		// Open was the first visit, so the second one brings aniplayed to 2. The third visit
		// resets it to 0 and plays the short unexpected idle.
		Assert.Equal(2, PlayerPrefs.GetInt("aniplayed"));
		Assert.Equal("idle", Anim());
		Visit();
		Assert.Equal(0, PlayerPrefs.GetInt("aniplayed"));
		Assert.Equal("unexpected_short_idle", Anim());
		s_an.SendMessage("animBegin", "unexpected_short_idle");
		Assert.Equal("m_acShortUnexpected", s_an.audio.clip.name);
		// During that idle the sweater is hidden for about 6 s.
		Host.Run(5.9f);
		Assert.False(Shown("sweater"));
		Host.Run(0.2f);
		Assert.True(Shown("sweater"));
		Tap("goLight");
		Visit();
		Visit();
		Visit();
		// With the light off, three more visits leave the count at 0 and start asleep.
		Assert.Equal(0, PlayerPrefs.GetInt("aniplayed"));
		Assert.Equal("sleepLoop01", Anim());
		Assert.Empty(Host.Errors);
	}

	static void Pig()
	{
		Open("Pig", "piggy_ani", "Pig", typeof(N_PigPlay), typeof(N_PigAudio), () =>
		{
			N_PigPlay play = Get<N_PigPlay>();
			Game.Box("goPigBogy", new Vector3(2, 0, 0));
			play.snowwindow = Game.Object("snowWindow", typeof(MeshRenderer));
			play.snowChras = Game.Object("xmasDecoration", typeof(MeshRenderer));
			// The snow window and decoration start hidden; snow mode shows them.
			play.snowwindow.renderer.enabled = play.snowChras.renderer.enabled = false;
			play.bugumbrella = new[] { Game.Object("umbrella") };
		});
	}

	[Fact]
	public void PigTapsSleepsAndReturns()
	{
		Game.Reset();
		Pig();
		Assert.False(Shown("snowWindow") || Shown("xmasDecoration"));
		TapPlays("goPigBogy", "tap1_curtsey", "m_acTap1");
		TapPlays("goPigBogy", "tap2_3steps", "m_acTap2");
		TapPlays("goPigBogy", "tap3_ring", "m_acTap3");
		TapPlays("goPigBogy", "tap1_curtsey", "m_acTap1");
		// The pig's startsleep clip sends "goToSleep" as its event, and the good night comes 1.95
		// s after light off.
		LightOff("Pig", "startsleep", 1.95f, "goToSleep");
		Assert.False(GameObject.Find("goLight").collider.enabled);
		Begin("sleepLoop");
		TapPlays("goPigBogy", "tap4", "m_acTap4");
		Begin("sleepLoop");
		ReturnAndBack("Pig", "sleepLoop", true);
	}

	[Fact]
	public void PigUmbrellasComeBackAfterTheRingUnlessCancelled()
	{
		Game.Reset();
		Pig();
		Tap("goPigBogy");
		// From the first tap on, the umbrella cannot be found.
		Assert.Null(GameObject.Find("umbrella"));
		Tap("goPigBogy");
		Tap("goPigBogy");
		// After the ring (third tap), the umbrella returns between 4.9 s and 5.1 s.
		Host.Run(4.9f);
		Assert.Null(GameObject.Find("umbrella"));
		Host.Run(0.2f);
		Assert.NotNull(GameObject.Find("umbrella"));
		foreach (string cancel in new[] { "goPigBogy", "goLight" })
		{
			// Taps until the ring plays again. Another tap or the light switch then cancels the
			// return for at least 6 s.
			do Tap("goPigBogy"); while (Anim() != "tap3_ring");
			Tap(cancel);
			Host.Run(6f);
			Assert.Null(GameObject.Find("umbrella"));
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SnowModeDressesTheScenesAndBlowsTheSnow()
	{
		Game.Reset();
		// Snow is switched on before either scene is built, so both read it at load.
		J_MENU_Control.snowState = J_MENU_Control.Snow.Snowfall;
		Pig();
		Assert.True(Shown("snowWindow") && Shown("xmasDecoration"));
		ParticleSystem snow = null;
		Monkey(() =>
		{
			Game.Object("Pan", typeof(GetPanSpeed)).transform.position = new Vector3(0.005f, 0.6f, 0);
			snow = Game.Object("SnowFall", typeof(ParticleSystem), typeof(SnowParticleControl)).GetComponent<ParticleSystem>();
			snow.GetComponent<SnowParticleControl>().snowParticle = snow;
			// With the pan at x 0.005 and a speed factor of 2, the test expects every particle's
			// velocity to be (1, 0, 4) one step later.
			snow.GetComponent<SnowParticleControl>().speedFactor = 2;
		});
		// In snow mode the old hat is removed, MonkeyHat goes under "head", the sled goes under
		// sledPlace and MonkeySnow sits at the root.
		Assert.Null(GameObject.Find("oldHat"));
		Assert.Equal("head", GameObject.Find("MonkeyHat").transform.parent.name);
		Assert.Equal("sledPlace", GameObject.Find("Sled").transform.parent.name);
		Assert.NotNull(GameObject.Find("/MonkeySnow"));
		snow.SetParticles(new ParticleSystem.Particle[2], 2);
		Host.Step();
		ParticleSystem.Particle[] p = new ParticleSystem.Particle[2];
		Assert.Equal(2, snow.GetParticles(p));
		Assert.All(p, x => Assert.Equal(new Vector3(1, 0, 4), x.velocity));
		Assert.True(Shown("MonkeyXmas_bright_hat_XmasAdd"));
		Tap("goLight");
		Begin("sleepLoop01");
		Tap("goMonkeyBody");
		Assert.Equal("goToBed02", Anim());
		// The Christmas hat add-on shows while awake and hides once goToBed02 plays.
		Assert.False(Shown("MonkeyXmas_bright_hat_XmasAdd"));
		Assert.Empty(Host.Errors);
	}
}

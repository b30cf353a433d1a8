/*
 * xUnit scenarios for the Bear, Snake and Elephant scenes, built from the named and tagged objects
 * their scripts look up. Load resets the game, registers the three builders plus an empty Setting,
 * loads one scene, runs 2.1 s and returns the animal that goPlaceHome points at. Tests then tap
 * colliders, feed keys and touches, send the animation events an animator would, and advance Host
 * time. They check records of the form "anim <object>: <state>" and "audio <object>: <clip>", the
 * bright texture's name, renderer colours and which scene ends up loaded. GoesToSetting is the
 * shared check for the 2.1 s darken-and-return.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BearSnakeElephantTests
{
	/// <summary>
	/// Adds the given components, then sets the tag and a world position at z 0.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", params Type[] types)
	{
		GameObject go = Game.Object(name, types);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}
	/// <summary>
	/// Boxes default to y -3, so the tap targets sit on one row.
	/// </summary>
	static GameObject Box(string name, float x, float y = -3) { return Game.Box(name, new Vector3(x, y, 0)); }
	/// <summary>
	/// Creates an empty parent when none exists, so the confetti groups and mosquito come into
	/// being on first use.
	/// </summary>
	static void Child(GameObject go, string parent) { go.transform.parent = (GameObject.Find(parent) ?? Obj(parent)).transform; }

	/// <summary>What every animal scene holds: camera, DarkObj, goPlaceHome with 4:3 and its arrows, goLight, goBack, a bright
	/// texture, and the animal with its Animator, audio source, placeholder clips and audioCommon.</summary>
	static GameObject Animal(string scene, string name, params Type[] scripts)
	{
		Game.Camera();
		Obj("DarkObj", 0, 0, "Untagged", typeof(MeshRenderer), typeof(H_UI_DarkObj));
		Obj("4:3");
		Child(Obj("arrow_up_arrow_up", 0, 0, "Untagged", typeof(BoxCollider)), "4:3");
		Child(Obj("arrow_down_arrow_down", 0, 0, "Untagged", typeof(BoxCollider)), "4:3");
		Box("goLight", -4); Box("goBack", 4); Obj("StopButton4To3");
		// Tagged "Bright" plus the scene name, with a texture named like bear_bright. The tests
		// expect it swapped for bear_dark when the light goes off.
		Obj("Bright", 0, 0, "Bright" + scene, typeof(MeshRenderer)).renderer.sharedMaterial.mainTexture = new Texture2D(1, 1) { name = scene.ToLower() + "_bright" };
		GameObject go = Obj(name, 0, 0, "Untagged", typeof(Animator), typeof(AudioSource));
		// audioCommon is always added after the scene's own scripts.
		foreach (Type t in scripts.Concat(new[] { typeof(audioCommon) }))
		{
			Component c = go.AddComponent(t);
			// Each public AudioClip field gets a clip named after the field, so records read like
			// "audio Bear_fbxExport: m_acTap1". AudioSource fields get the animal's first source.
			foreach (var f in t.GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
				else if (f.FieldType == typeof(AudioSource)) f.SetValue(c, go.audio);
		}
		// Makes the good-night clip the scene name followed by J_MENUPlay.getLangSays(), as the
		// asserts expect.
		go.GetComponent<audioCommon>().m_prefixGoodNight = scene;
		// HomeTrigger's m_goNotifyLoadNext is set to the animal, which is how Load and Home find
		// it again.
		Game.Object("goPlaceHome", typeof(HomeTrigger)).GetComponent<HomeTrigger>().m_goNotifyLoadNext = go;
		return go;
	}

	static void Bear()
	{
		Animal("Bear", "Bear_fbxExport", typeof(A_BEARPlay), typeof(A_BEARAudio));
		Box("goBear", -2); Box("goBalloon", 0);
		foreach (string n in new[] { "Bear:BalloonTurquois_balloonTurquois", "Bear:BalloonTurquois_balloonTurquoisLace", "Bear:CandleParent", "Bear_popstring", "wagon_new:wagon_wagon_bright_OutsideB" }) Obj(n);
		Obj("BearChristmasHat_bright_bulb_on", 0, 0, "Untagged", typeof(MeshRenderer));
		Obj("balloon", 0, 0, "BearBalloon", typeof(MeshRenderer)); Obj("balloon2", 0, 0, "BearBalloon2", typeof(MeshRenderer));
	}

	static void Snake()
	{
		Animal("Snake", "Snake", typeof(B_SNAKEPlay), typeof(B_SNAKEAudio));
		Box("goSnake", -2); Box("goBall", 0); Box("goSpoon", 2);
		Obj("Snake_Chimney", 0, 0, "Untagged", typeof(Animator));
		Obj("goGlowing", 0, 0, "Untagged", typeof(MeshRenderer));
		Obj("chimney:chimney_cloudA1"); Obj("chimney:chimney_cloudA2");
		Obj("xmasBall", 0, 0, "SnakeRotateBall", typeof(Animator));
		Obj("house", 0, 0, "Untagged", typeof(AudioSource), typeof(B_HOUSEAudio));
	}

	static void Elephant()
	{
		Animal("Elephant", "Elephant_ElephantAni_export", typeof(C_ELEPHANTPlay), typeof(C_ELEPHANTAudio));
		Box("goElephant", -2); Box("goConfetti", 0);
		Obj("Elephant_Confetti_export", 0, 0, "Untagged", typeof(Animator));
		Child(Obj("mosquito_alive", 0, 3), "mosquito");
		Obj("mosquito_dead"); Obj("mosquitoTrigger", 0, 0, "Untagged", typeof(C_ELEPHANTMosquitoTrigger));
		Obj("planeGlowing", 0, 0, "Untagged", typeof(MeshRenderer)); Obj("ConfettiCover");
		// 18 confetti pieces, coloured i/20 in red so each colour differs. For i below 15 they go
		// three to a group Confetti_P1_ctr to Confetti_P5_ctr, the rest to Extra_CTR. For example
		// i 4 gives "confettiB_ctr 1" under Confetti_P2_ctr at red 0.2, child index i % 3.
		for (int i = 0; i < 18; i++)
		{
			string suffix = i < 3 || i >= 15 ? "" : " " + i / 3;
			GameObject g = Obj("confetti" + "ABC"[i % 3] + "_ctr" + suffix, 0, 0, "Untagged", typeof(MeshRenderer));
			g.renderer.sharedMaterial.color = new Color(i / 20f, 0, 0);
			Child(g, i >= 15 ? "Extra_CTR" : "Confetti_P" + (i / 3 + 1) + "_ctr");
		}
	}

	static GameObject Load(string scene, bool auto = false)
	{
		Game.Reset();
		J_MENU_Control.isautoplay = auto;
		Host.RegisterScene("Bear", Bear); Host.RegisterScene("Snake", Snake); Host.RegisterScene("Elephant", Elephant);
		Host.RegisterScene("Setting", () => { });
		Host.LoadScene(scene, false);
		// The scene runs 2.1 s before the test starts tapping.
		Host.Run(2.1f);
		return Home().m_goNotifyLoadNext;
	}

	static HomeTrigger Home() { return GameObject.Find("goPlaceHome").GetComponent<HomeTrigger>(); }

	static void Tap(string name) { Game.Touch(GameObject.Find(name)); }
	/// <summary>
	/// Matches record prefixes, while Count needs the whole record to match.
	/// </summary>
	static bool Saw(string start) { return Host.Records.Any(r => r.StartsWith(start)); }
	static int Count(string record) { return Host.Records.Count(r => r == record); }
	/// <summary>
	/// The animator state is set before the message, so a script reading currentState in its
	/// handler sees the new state.
	/// </summary>
	static void Event(GameObject go, string state, string message = "animBegin") { go.GetComponent<Animator>().Play(state); go.SendMessage(message, state); }
	static string Texture() { return GameObject.Find("Bright").renderer.material.mainTexture.name; }

	/// <summary>The screen darkens and Setting takes over 2.1 s after the return began.</summary>
	static void GoesToSetting(float gone = 0)
	{
		GameObject dark = GameObject.Find("DarkObj");
		Host.Run(2f - gone);
		Assert.True(dark.renderer.material.color.a > 0.9f);
		Assert.NotEqual("Setting", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Setting", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BearTapsCycleThenBlowsOutTheLightSaysGoodNightAndReturns()
	{
		GameObject bear = Load("Bear");
		GameObject balloon = GameObject.Find("balloon"), star = GameObject.Find("BearChristmasHat_bright_bulb_on");
		// The star's renderer must flip within 1.1 s, whichever way it starts.
		bool lit = star.renderer.enabled;
		Assert.True(bear.GetComponents<AudioSource>()[1].isPlaying && Game.Saw("audio Bear_fbxExport: clip_bg"));
		Host.Run(1.1f);
		Assert.NotEqual(lit, star.renderer.enabled);
		// Taps cycle tap1_hums, tap2_balloonTrick (balloon shown), tap3_pop (balloon hidden), and
		// the fourth wraps back to tap1_hums.
		Tap("goBear");
		bear.SendMessage("animBegin", "tap1_hums");
		Assert.True(Game.Saw("audio Bear_fbxExport: m_acTap1"));
		Tap("goBear");
		Assert.True(Saw("anim Bear_fbxExport: tap2_balloonTrick") && balloon.activeSelf);
		Tap("goBear");
		Assert.True(Game.Saw("anim Bear_fbxExport: tap3_pop") && !balloon.activeSelf);
		Tap("goBear");
		Assert.Equal(2, Count("anim Bear_fbxExport: tap1_hums"));
		Tap("goLight");
		bear.SendMessage("animBegin", "startSleep_blow");
		Assert.True(Game.Saw("audio Bear_fbxExport: m_acStartSleep"));
		bear.SendMessage("animPlaying", "Blowed");
		Assert.Equal("bear_dark", Texture());
		Assert.False(star.activeSelf);
		// The good-night clip starts between 2.9 s and 3.1 s after Blowed.
		Host.Run(2.9f);
		Assert.False(Saw("audio Bear_fbxExport: Bear_"));
		Host.Run(0.2f);
		Assert.True(Game.Saw("audio Bear_fbxExport: Bear_" + J_MENUPlay.getLangSays()));
		Tap("goBack");
		Tap("goBack");
		GoesToSetting();
		Assert.True(I_Intro_SceneSelection.IsSetting);
	}

	[Fact]
	public void AsleepTheBearHumsAndItsSurprisesComeOnce()
	{
		GameObject bear = Load("Bear");
		Tap("goLight");
		// Eleven sleep loops give exactly one unexpected surprise.
		for (int i = 1; i <= 11; i++) Event(bear, "SleepLoop");
		Assert.Equal(1, Count("anim Bear_fbxExport: unexpected"));
		Tap("goBear");
		Assert.True(Game.Saw("anim Bear_fbxExport: tap4_sleepHums"));
		Event(bear, "SleepLoop");
		Tap("goBalloon");
		Assert.Equal(2, Count("anim Bear_fbxExport: unexpected"));
		bear.SendMessage("animPlaying", "BlowUp");
		// Reloaded without Game.Reset, so static state from the first visit carries over. The
		// popped balloons and the candle stay gone, and the balloon tap brings no third surprise.
		Host.LoadScene("Bear", false);
		Host.Step();
		Assert.True(GameObject.Find("Bear_popstring") && !GameObject.Find("Bear:BalloonTurquois_balloonTurquois") && !GameObject.Find("Bear:CandleParent"));
		Tap("goBalloon");
		Assert.Equal(2, Count("anim Bear_fbxExport: unexpected"));
	}

	[Fact]
	public void SnakeTapsCycleThenSleepsInTheDarkSaysGoodNightAndReturns()
	{
		GameObject snake = Load("Snake");
		GameObject.Find("house").SendMessage("animBegin", "HouseOpen");
		// The house's audio script gets no placeholder clips from the builder, hence the "(no
		// clip)" record.
		Assert.True(Game.Saw("audio house: (no clip)"));
		Tap("goSnake"); Tap("goSnake"); Tap("goSnake");
		snake.SendMessage("animBegin", "N02_TailAction");
		Assert.True(Game.Saw("audio Snake: m_acTap1") && Game.Saw("anim Snake: N03_SpoonAction") && Game.Saw("anim xmasBall: N05_BallAction"));
		Tap("goSpoon"); Tap("goSnake");
		Tap("goBall"); Tap("goSnake");
		Assert.Equal(new[] { "N02_TailAction", "N03_SpoonAction", "N05_BallAction", "N03_SpoonAction", "N05_BallAction", "N05_BallAction", "N02_TailAction" },
			Host.Records.Where(r => r.StartsWith("anim Snake: ")).Select(r => r.Substring(12)));
		Material glow = GameObject.Find("goGlowing").renderer.material;
		// Brings the absolute time to 7.52 s, where the glow's alpha should be near 0.75.
		Host.Run(7.52f - Time.time);
		Assert.Equal(0.75, glow.GetColor("_TintColor").a, 0.03);
		Tap("goLight");
		Assert.Equal("snake_dark", Texture());
		Assert.True(Game.Saw("anim Snake_Chimney: N06_GoToSleep") && !GameObject.Find("chimney:chimney_cloudA1"));
		snake.SendMessage("animBegin", "N06_GoToSleep");
		Assert.True(Game.Saw("audio Snake: m_acLightSwitch"));
		Host.Run(3.1f);
		Assert.Equal(0f, glow.GetColor("_TintColor").a);
		Assert.True(Game.Saw("audio Snake: Snake_" + J_MENUPlay.getLangSays()));
		Tap("goBack");
		GoesToSetting();
	}

	[Fact]
	public void ElephantTapsCycleAndRecolourThenSleepsSaysGoodNightAndReturns()
	{
		GameObject elephant = Load("Elephant");
		// The same colours the Elephant builder assigns, in order.
		Color[] palette = Enumerable.Range(0, 18).Select(i => new Color(i / 20f, 0, 0)).ToArray();
		Tap("goElephant"); Tap("goElephant");
		elephant.SendMessage("animBegin", "tap2_balance");
		Assert.True(Game.Saw("audio Elephant_ElephantAni_export: m_acTap2"));
		Assert.Equal(-1.93f, GameObject.Find("ConfettiCover").transform.localPosition.z);
		Tap("goElephant");
		Color[] front = Enumerable.Range(0, 15).Select(i => GameObject.Find("Confetti_P" + (i / 3 + 1) + "_ctr").transform.GetChild(i % 3).renderer.material.color).ToArray();
		// The front 15 pieces now carry builder colours other than the first one, and no longer in
		// builder order.
		Assert.True(front.All(c => palette.Skip(1).Contains(c)) && !front.SequenceEqual(palette.Take(15)));
		Tap("goConfetti");
		// The third elephant tap and the confetti tap each play tap3_confetti.
		Assert.Equal(2, Count("anim Elephant_Confetti_export: tap3_confetti"));
		Tap("goLight");
		Assert.False(GameObject.Find("goLight").collider.enabled);
		Assert.Equal("elephant_dark", Texture());
		elephant.SendMessage("animBegin", "startSleep");
		Assert.True(Game.Saw("audio Elephant_ElephantAni_export: m_acLightSwitch") && Game.Saw("audio Elephant_ElephantAni_export: m_acStartSleep"));
		Host.Run(3.1f);
		Assert.True(Game.Saw("audio Elephant_ElephantAni_export: Elephant_" + J_MENUPlay.getLangSays()));
		Tap("goBack");
		GoesToSetting();
	}

	[Fact]
	public void TheThirdSleepLoopBringsTheMosquitoAndASleepingTapRecoloursTheExtraGroup()
	{
		GameObject elephant = Load("Elephant");
		Tap("goLight");
		// Two sleep loops are not enough. The third switches the elephant to startMosquito.
		Event(elephant, "sleepLoop"); Event(elephant, "sleepLoop");
		Assert.False(Game.Saw("anim Elephant_ElephantAni_export: startMosquito"));
		Event(elephant, "sleepLoop");
		Assert.Equal("startMosquito", elephant.GetComponent<Animator>().currentState);
		elephant.SendMessage("animBegin", "startMosquito");
		GameObject alive = GameObject.Find("mosquito_alive");
		Tap("mosquito_alive");
		// The dead mosquito is placed where the live one was, at (0, 3, 0).
		Assert.Equal(alive.transform.position, GameObject.Find("mosquito_dead").transform.position);
		Assert.Equal("endMosquito", elephant.GetComponent<Animator>().currentState);
		elephant.SendMessage("animBegin", "endMosquito");
		Assert.False(alive.activeInHierarchy);
		elephant.SendMessage("animEnd", "endMosquito");
		// Gone by name once endMosquito ends.
		Assert.Null(GameObject.Find("mosquito_dead"));
		Event(elephant, "sleepLoop");
		Color extra = GameObject.Find("Extra_CTR/confettiA_ctr").renderer.material.color;
		Tap("goElephant");
		Assert.True(Game.Saw("anim Elephant_ElephantAni_export: tap4"));
		Assert.NotEqual(extra, GameObject.Find("Extra_CTR/confettiA_ctr").renderer.material.color);
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData("Bear", "SleepLoop")]
	[InlineData("Snake", "N07_Sleep")]
	[InlineData("Elephant", "sleepLoop")]
	public void KeyASwitchesOffAndReturnsAndTheSceneReopensAsleepAndDark(string scene, string sleep)
	{
		Load(scene);
		// Key A switches the light off and starts the return at once.
		Input.FeedKey(KeyCode.A);
		Host.Step();
		GoesToSetting();
		Assert.True(I_Intro_SceneSelection.IsSetting);
		Host.LoadScene(scene, false);
		Host.Step();
		// On reopening, the scene starts in its sleep state with the dark texture. Tapping the
		// light does not change that state.
		Assert.Equal(sleep, Home().m_goNotifyLoadNext.GetComponent<Animator>().currentState);
		Assert.Equal(scene.ToLower() + "_dark", Texture());
		Tap("goLight");
		Assert.Equal(sleep, Home().m_goNotifyLoadNext.GetComponent<Animator>().currentState);
	}

	[Fact]
	public void HomeArrowPressSwapsAndReleaseDarkensClearsTheAudioAndOpensSetting()
	{
		GameObject bear = Load("Bear");
		Transform home = GameObject.Find("4:3").transform;
		GameObject up = home.GetChild(0).gameObject, down = home.GetChild(1).gameObject;
		// The home group sits at x = 1024 / 768 × -7.5901 + 12.59759, about 2.4775, y 0.55, z 9,
		// with the down arrow hidden.
		Assert.True((new Vector3(1024f / 768 * -7.5901f + 12.59759f, 0.55f, 9) - home.localPosition).magnitude < 1e-4f && !down.activeSelf);
		bear.SendMessage("animBegin", "tap1_hums");
		Vector3 at = Game.ScreenPoint(up);
		// Pressing the up arrow swaps it for the down arrow, and releasing swaps them back.
		Input.FeedTouch(TouchPhase.Began, at);
		Host.Step();
		Assert.True(!up.activeSelf && down.activeSelf);
		Input.FeedTouch(TouchPhase.Ended, at);
		Host.Step();
		Assert.True(up.activeSelf && !down.activeSelf);
		// The animal's clip is cleared between 0.9 s and 1.1 s after release. GoesToSetting counts
		// those 1.1 s as already passed.
		Host.Run(0.9f);
		Assert.NotNull(bear.audio.clip);
		Host.Run(0.2f);
		Assert.Null(bear.audio.clip);
		GoesToSetting(1.1f);
	}

	[Fact]
	public void BackKeyReturnsOnceAndNotInAutoPlay()
	{
		Load("Bear", true);
		// In auto-play the home group is hidden, and Escape leaves the scene loaded for at least
		// 2.5 s.
		Assert.Null(GameObject.Find("4:3"));
		Input.FeedKey(KeyCode.Escape);
		Host.Run(2.5f);
		Assert.Equal("Bear", Application.loadedLevelName);
		Load("Bear");
		// F1 turns off the up arrow's collider, and Escape still returns.
		Input.FeedKey(KeyCode.F1);
		Host.Step();
		Assert.False(GameObject.Find("arrow_up_arrow_up").collider.enabled);
		Input.FeedKey(KeyCode.Escape);
		Host.Step();
		GoesToSetting(0.04f);
		Assert.True(I_Intro_SceneSelection.IsSetting);
		// Only one load of Setting is recorded for the Escape.
		Assert.Equal(1, Count("scene Setting"));
	}
}

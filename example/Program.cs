// The start: does Unity's part. It registers the code that builds each scene's objects (as the
// scripts look them up), loads the first scene, steps frames, taps, and sends the animation
// events the clips would send. Everything printed comes from the stand-in and the game's scripts.
using System.IO;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Creates a named object, parents it under the given transform when one is passed, and tags
	/// it; objects left without a tag get "Untagged".
	/// </summary>
	static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// A tap target: BoxCollider's default size is one unit, so this makes a 1×1 box centred on (x,
	/// y, 0), scaled by the parent's scale when there is one.
	/// </summary>
	static GameObject Box(string name, float x, float y, Transform parent = null)
	{
		GameObject go = Make(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider>();
		return go;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// The camera sits at z -10, so every box at z 0 lies in front of it, along the ray that a tap
	/// casts.
	/// </summary>
	static void Camera() { Make("Main Camera", null, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10); }

	static void DarkObj()
	{
		GameObject dark = Make("DarkObj");
		dark.AddComponent<MeshRenderer>();
		dark.AddComponent<H_UI_DarkObj>();
	}

	static void BuildFirst()
	{
		GameObject go = Make("Start");
		go.AddComponent<SaveTime>();
		go.AddComponent<Rec_Language>();
		go.AddComponent<AppBgCount>();
	}

	static void BuildMenu()
	{
		Camera();
		Make("Menu").AddComponent<MainScript>();
		string[] houses = { "goBear", "goSnake", "goElephant", "goFeal", "goLion", "goRabbit", "goSeal", "goLang" };
		// Centres run from x = -3.5 to 3.5, one unit apart. Each box is one unit wide, so the
		// boxes touch without overlapping, and a tap on a centre hits only that house.
		for (int i = 0; i < houses.Length; i++) Box(houses[i], -3.5f + i, -2);
		Make("goVersion").AddComponent<TextMesh>();
		GameObject rating = Make("RatingObj");
		// The prompt starts inactive, so raycasts skip it until ShowRatingObj turns it on.
		rating.SetActive(false);
		Make("Main_menu").AddComponent<J_MENU_Control>().ratingObj = rating;
		Make("AppBgCount").AddComponent<AppBgCount>();
		// The music prefab the scene's setupBGMusic holds: an object with an AudioSource.
		GameObject music = Make("BGMusic");
		music.AddComponent<AudioSource>();
		Make("setupBGMusic").AddComponent<setupBGMusic>().m_prefebMusic = music;
		GameObject more = Make("MoreApp");
		more.AddComponent<MoreApp>().movegm = more;
	}

	static void BuildBear()
	{
		Camera();
		GameObject bear = Make("Bear_fbxExport");
		// Box sets the world position to (0, 0) under the bear. The 2×2 local scale then doubles
		// the hit box to two units wide.
		Box("goBear", 0, 0, bear.transform).transform.localScale = new Vector3(2, 2, 1);
		Box("goLight", 3, 2);
		Box("goBalloon", -3, 2);
		Box("goBack", -4, -3);
		// These children exist only so that lookups by these exact names find something; they
		// carry no components.
		foreach (string name in new[] { "Bear:BalloonTurquois_balloonTurquois", "Bear:BalloonTurquois_balloonTurquoisLace", "Bear:CandleParent", "Bear_popstring", "wagon_new:wagon_wagon_bright_OutsideB" })
			Make(name, bear.transform);
		Make("balloon", bear.transform, "BearBalloon").AddComponent<MeshRenderer>();
		Make("balloon2", bear.transform, "BearBalloon2").AddComponent<MeshRenderer>();
		Make("BearChristmasHat_bright_bulb_on", bear.transform).AddComponent<MeshRenderer>();
		GameObject body = Make("bear_body", bear.transform, "BrightBear");
		body.AddComponent<MeshRenderer>().sharedMaterial.mainTexture = new Texture2D(4, 4) { name = "bear_bright" };

		// The idle state is played before any frame runs. The first Frames call sees it differ
		// from s_state and sends animBegin "idle".
		bear.AddComponent<Animator>().Play("idle");
		AudioSource voice = bear.AddComponent<AudioSource>();
		// There are two separate AudioSources, the first for the voice and the second for the room
		// sound. Each is handed over explicitly, because GetComponent<AudioSource> would always
		// give the first one.
		AudioSource common = bear.AddComponent<AudioSource>();
		audioCommon ac = bear.AddComponent<audioCommon>();
		ac.m_prefixGoodNight = "Bear";
		ac.m_asBG = common;
		ac.m_acLightSwitch = Clip("light_switch");
		ac.clip_bg = Clip("bear_room");
		A_BEARAudio au = bear.AddComponent<A_BEARAudio>();
		au.m_asBear = voice;
		au.m_acIdle = Clip("bear_idle"); au.m_acTap1 = Clip("bear_hums"); au.m_acTap2T1 = Clip("bear_balloon1");
		au.m_acTap2T2 = Clip("bear_balloon2"); au.m_acTap2T3 = Clip("bear_balloon3"); au.m_acTap3 = Clip("bear_pop");
		au.m_acStartSleep = Clip("bear_blow"); au.m_acSleepLoop = Clip("bear_snore"); au.m_acTap4 = Clip("bear_sleephums");
		au.m_acUnexpected = Clip("bear_unexpected");
		bear.AddComponent<A_BEARPlay>();

		DarkObj();
		GameObject home = Make("goPlaceHome");
		home.AddComponent<HomeTrigger>().m_goNotifyLoadNext = bear;
		GameObject panel = Make("4:3", home.transform);
		// Both arrows share one position, so a tap at that point hits whichever of them the
		// raycast finds first.
		Box("arrow_up_arrow_up", -4.5f, 3.5f, panel.transform);
		Box("arrow_down_arrow_down", -4.5f, 3.5f, panel.transform);
	}

	/// <summary>
	/// The last Animator state passed on as animBegin; it starts null. It keeps its value across
	/// scene loads, so a bear reloaded into the same state gets no new animBegin.
	/// </summary>
	static string s_state;

	/// <summary>Steps frames; when the bear's Animator enters a state, sends animBegin as its clip would.</summary>
	static void Frames(float seconds)
	{
		// Fixed 0.02 s frames. Frames(0.02f) runs exactly one frame, and Frames(0.5f) runs about
		// 25, give or take one from float rounding.
		for (float t = 0; t < seconds; t += 0.02f)
		{
			// The bear is looked up again every frame because scene loads replace it. When it is
			// absent, no events are sent.
			GameObject bear = GameObject.Find("Bear_fbxExport");
			Host.Step(0.02f);
			if (bear && bear.GetComponent<Animator>().currentState != s_state)
			{
				string state = s_state = bear.GetComponent<Animator>().currentState;
				bear.SendMessage("animBegin", state);
				// The blow state also gets its mid-clip "Blowed" event in the same frame as its
				// animBegin.
				if (state == "startSleep_blow") bear.SendMessage("animPlaying", "Blowed");
			}
		}
	}

	static void Tap(string name)
	{
		// The touch lands on the object's centre in screen space. This needs a main camera and an
		// active object of that name.
		Vector3 at = UnityEngine.Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Debug.Log("-- tap " + name);
		// The press and the release each get their own frame, so the scripts see the touch begin
		// on one frame and end on the next.
		Input.FeedTouch(TouchPhase.Began, at);
		Frames(0.02f);
		Input.FeedTouch(TouchPhase.Ended, at);
		Frames(0.02f);
	}

	static void Main()
	{
		// A new phone: no saved counts or dates from an earlier run.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "bedtime-example");
		// Removing the whole folder clears every saved value from earlier runs before the first
		// scene reads them.
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
		Host.RegisterScene("Start", BuildFirst);
		Host.RegisterScene("Menu", BuildMenu);
		Host.RegisterScene("Bear", BuildBear);
		// Setting gets only a camera, enough for the back press to land in a scene that can load.
		Host.RegisterScene("Setting", () => Camera());

		Host.LoadScene("Start", false);
		// Put away three times while it starts: AppBgCount counts up to its first rating ask.
		for (int i = 0; i < 3; i++) { Host.Pause(true); Host.Pause(false); }
		Frames(0.5f);

		Debug.Log("-- the app goes to the background and comes back");
		Host.Pause(true);
		Host.Pause(false);
		// The prompt counts as shown only while RatingObj is active.
		Debug.Log("-- rating prompt " + (GameObject.Find("RatingObj") ? "shown" : "hidden"));
		Tap("goBear");
		Frames(0.5f);

		// Three taps, with a second after each so that its animation and sound can play out.
		for (int i = 0; i < 3; i++) { Tap("goBear"); Frames(1f); }
		Tap("goLight");
		Frames(4f);
		Debug.Log("-- press back");
		// Escape is the back key.
		Input.FeedKey(KeyCode.Escape);
		Frames(3f);
		Debug.Log("-- now in " + Application.loadedLevelName);
	}
}

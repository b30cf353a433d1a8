/*
 * Drives the startup, menu and background-count scripts through a simulated host. Each test resets
 * global state with Game.Reset, registers scene builders with Host, loads a scene and then steps
 * or runs time before asserting on the loaded level name, PlayerPrefs values and the host's
 * records. Launch is shared by the startup tests and clears Host.Records first, so earlier
 * launches leave no entries in it. Most tests end by requiring Host.Errors to be empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartupTests
{
	// The first scene as the scripts find it; Menu is empty here.
	static void Launch()
	{
		Host.Records.Clear();
		Host.RegisterScene("Start", () => Game.Object("Start", typeof(Android_Setting), typeof(Rec_Language), typeof(SaveTime), typeof(AppBgCount)));
		Host.RegisterScene("Menu", () => { });
		Host.LoadScene("Start", false);
		// One step after loading lets the Start scene's objects act before the caller asserts.
		Host.Step();
	}

	[Fact]
	public void TheLogoPlaysWhenTheLastStartIsOverSevenDaysAway()
	{
		Game.Reset();
		// The thread culture is saved here and restored in finally, so the en-GB setting cannot
		// leak into later tests.
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");	// a phone that writes the day first
		try
		{
			Launch();
			Assert.True(Game.Saw("movie logo.mp4"));
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.True(Game.Saw("android com.rr.plugins.MainActivity.ToggleHideyBar()"));
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
			// Even under en-GB, daynum must be stored in invariant format and hold the current
			// time to within a minute.
			Assert.True((DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("daynum"), CultureInfo.InvariantCulture)).TotalMinutes < 1);

			// A second start right after the first plays no logo but still reaches Menu.
			PlayerPrefs.Reload();
			Launch();
			Assert.False(Game.Saw("movie logo.mp4"));
			Assert.Equal("Menu", Application.loadedLevelName);

			// A stored date nine days ahead also counts as more than seven days away, so the logo
			// plays again.
			PlayerPrefs.SetString("daynum", DateTime.Now.AddDays(9).ToString(CultureInfo.InvariantCulture));
			Launch();
			Assert.True(Game.Saw("movie logo.mp4"));
			Assert.Empty(Host.Errors);
		}
		finally { Thread.CurrentThread.CurrentCulture = culture; }
	}

	[Fact]
	public void WithExpansionFilesTheMenuWaitsForTheMainObb()
	{
		Game.Reset();
		// With an obb folder under persistentDataPath, Launch asks for the expansion file and
		// holds the Start scene.
		string obb = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "obb")).FullName;
		Launch();
		Assert.True(Game.Saw("obb fetch requested"));
		// Three seconds without the file: the scene stays on Start.
		Host.Run(3);
		Assert.Equal("Start", Application.loadedLevelName);
		File.WriteAllBytes(Path.Combine(obb, "main.3.com.rr.obb"), new byte[] { 80, 75 });
		// Within 0.52 seconds of the file appearing the Menu loads, and no logo plays on this
		// path.
		Host.Run(0.52f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(Game.Saw("movie logo.mp4"));

		// A '#' in the main obb's name breaks its file:// address: WWW fails, the error is
		// printed, and the Menu opens as on the next start, when the obb is already there.
		Game.Reset();
		// Host.Log is routed into a list so the printed WWW error can be checked; the "wwww error
		// " prefix is matched as it stands.
		List<string> printed = new List<string>();
		Host.Log = printed.Add;
		obb = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "obb")).FullName;
		Launch();
		File.WriteAllBytes(Path.Combine(obb, "main#3.obb"), new byte[] { 80, 75 });
		Host.Run(2);
		Assert.Contains(printed, l => l.StartsWith("wwww error "));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RecLanguageKeepsTheFirstLanguage()
	{
		Game.Reset();
		GameObject go = Game.Object("Rec", typeof(Rec_Language));
		// The second message is ignored; only the first language is kept.
		go.SendMessage("RecLanguage", "de");
		go.SendMessage("RecLanguage", "fr");
		Assert.Equal("de", MoreApp.get_language);
	}

	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	[Fact]
	public void CountRaisesBGCountAndSetsTheRatingThresholds()
	{
		Game.Reset();
		Host.RegisterScene("Bear", () => Game.Object("AppBgCount", typeof(AppBgCount)));
		Host.LoadScene("Bear", false);
		GameObject go = GameObject.Find("AppBgCount");
		// Traced: from 2, one Count gives BGCount 3; a second gives 6; four more give 15, while
		// openTimes stays 2 with RatingFirstTimeShow unset.
		PlayerPrefs.SetInt("BGCount", 2);
		go.SendMessage("Count");
		Assert.Equal(3, Pref("BGCount"));
		Assert.Equal(2, Pref("openTimes"));
		go.SendMessage("Count");
		Assert.Equal(6, Pref("BGCount"));
		for (int i = 0; i < 4; i++) go.SendMessage("Count");
		Assert.Equal(15, Pref("BGCount"));
		Assert.Equal(2, Pref("openTimes"));

		// Once the prompt was shown, reaching 14 sets openTimes 14.
		PlayerPrefs.SetInt("RatingFirstTimeShow", 1);
		// With RatingFirstTimeShow 1, one Count from 11 gives BGCount 14 and sets openTimes to 14.
		PlayerPrefs.SetInt("BGCount", 11);
		go.SendMessage("Count");
		Assert.Equal(14, Pref("BGCount"));
		Assert.Equal(14, Pref("openTimes"));
	}

	[Fact]
	public void ResumingOnTheMenuShowsTheRatingPromptUntilRated()
	{
		Game.Reset();
		GameObject rating = null;
		Host.RegisterScene("Bear", () => Game.Object("AppBgCount", typeof(AppBgCount)));
		Host.RegisterScene("Menu", () =>
		{
			rating = Game.Object("RatingObj");
			rating.SetActive(false);
			Game.Object("Main_menu", typeof(J_MENU_Control)).GetComponent<J_MENU_Control>().ratingObj = rating;
			Game.Object("AppBgCount", typeof(AppBgCount));
		});
		Host.LoadScene("Bear", false);
		// Resuming outside the Menu scene leaves openAppKey false.
		GameObject.Find("AppBgCount").SendMessage("ResumeScene");
		Assert.False(J_MENU_Control.openAppKey);
		Host.LoadScene("Menu", false);
		// haveRated 1 keeps the prompt hidden; with haveRated 0 and openTimes 2, resuming sets
		// openAppKey and activates the prompt.
		PlayerPrefs.SetInt("haveRated", 1);
		GameObject.Find("AppBgCount").SendMessage("ResumeScene");
		Assert.False(rating.activeSelf);
		PlayerPrefs.SetInt("haveRated", 0);
		PlayerPrefs.SetInt("openTimes", 2);
		GameObject.Find("AppBgCount").SendMessage("ResumeScene");
		Assert.True(J_MENU_Control.openAppKey);
		Assert.True(rating.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PausesCountAndAResumeOnTheMenuBringsTheRatingPrompt()
	{
		Game.Reset();
		Host.RegisterScene("Bear", () => Game.Object("AppBgCount", typeof(AppBgCount)));
		Host.RegisterScene("Menu", () =>
		{
			Game.Object("Main_menu", typeof(J_MENU_Control)).GetComponent<J_MENU_Control>().ratingObj = Game.Object("RatingObj");
			GameObject.Find("RatingObj").SetActive(false);
			Game.Object("AppBgCount", typeof(AppBgCount));
		});
		Host.LoadScene("Bear", false);
		// Three pause-and-resume pairs leave BGCount 3 and openTimes 2.
		for (int i = 0; i < 3; i++) { Host.Pause(true); Host.Pause(false); }
		Assert.Equal(3, Pref("BGCount"));
		Assert.Equal(2, Pref("openTimes"));
		Host.LoadScene("Menu", false);
		Host.Pause(true);
		// GameObject.Find returns only active objects, so the prompt stays hidden while paused and
		// shows after resuming.
		Assert.False(GameObject.Find("RatingObj"));
		Host.Pause(false);
		Assert.True(GameObject.Find("RatingObj"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MenuMusicTapSoundAndFades()
	{
		Game.Reset();
		Screen.SetResolution(1136, 640, true);
		Host.RegisterScene("Menu", () =>
		{
			Game.Camera();
			Game.Object("Main_menu", typeof(J_MENU_Control), typeof(J_MENU_ScreenState));
			Game.Object("setupBGMusic", typeof(setupBGMusic)).GetComponent<setupBGMusic>().m_prefebMusic = Game.Prefab("BGMusic", "AudioSource");
			Game.Object("goUITap", typeof(AudioSource), typeof(UITap));
			Game.Box("star", new Vector3(-2, 0, 0)).tag = "SoundUI";
			Game.Box("sky", new Vector3(2, 0, 0));
		});
		Host.LoadScene("Menu", false);
		Assert.Equal(2, J_MENU_ScreenState.screenState);
		GameObject music = GameObject.Find("Music");
		setupBGMusic.Play();
		// Reloading Menu and playing again keeps the same Music object and adds no second audio
		// record.
		Host.LoadScene("Menu", false);
		setupBGMusic.Play();
		Assert.Same(music, GameObject.Find("Music"));
		Assert.Single(Host.Records, "audio Music: (no clip)");
		setupBGMusic.destroyMusic();
		// The step lets the destroy take effect; after the reload a new Music object plays and a
		// second record appears.
		Host.Step();
		Host.LoadScene("Menu", false);
		setupBGMusic.Play();
		Assert.NotSame(music, GameObject.Find("Music"));
		Assert.Equal(2, Host.Records.Count(r => r == "audio Music: (no clip)"));

		// Only the object tagged SoundUI makes the tap sound.
		Game.Click(GameObject.Find("sky"));
		Assert.False(Game.Saw("audio goUITap: (no clip)"));
		Game.Click(GameObject.Find("star"));
		Assert.True(Game.Saw("audio goUITap: (no clip)"));
		// The hidey-bar call happens on resume, not on pause.
		Host.Pause(true);
		Assert.False(Game.Saw("android com.rr.plugins.MainActivity.ToggleHideyBar()"));
		Host.Pause(false);
		Assert.True(Game.Saw("android com.rr.plugins.MainActivity.ToggleHideyBar()"));

		AudioSource bg = setupBGMusic.s_goMusic.audio;
		GameObject.Find("Main_menu").SendMessage("BGAudioFadeOut");
		// 2.1 seconds is enough for the fade to reach volume 0, and likewise back to 1.
		Host.Run(2.1f);
		Assert.Equal(0f, bg.volume);
		GameObject.Find("Main_menu").SendMessage("BGAudioFadeIn");
		Host.Run(2.1f);
		Assert.Equal(1f, bg.volume);
		Assert.Empty(Host.Errors);
	}
}

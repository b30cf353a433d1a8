/*
 * Tests the Fish scene, built from AutoPlayTests.Animal with an audioCommon on the fish and
 * goLight and goBack boxes. It covers lights-off with the good-night clip, a reload that stays
 * asleep, going back to Setting by goBack or Escape, and autoplay starting the ending after the
 * purchase.
 */
using UnityEngine;
using Xunit;

public class FishTests
{
	/// <summary>
	/// Set by the scene builder on each load, so it names the fish of the scene loaded last.
	/// </summary>
	static GameObject s_fish;

	/// <summary>Opens the Fish scene: an animal scene's parts, the fish with audioCommon, a bright object, goLight and goBack.</summary>
	static void Fish()
	{
		Host.RegisterScene("Fish", () =>
		{
			AutoPlayTests.Animal("ClownFishExport_an01", typeof(O_FishPlay));
			s_fish = GameObject.Find("ClownFishExport_an01");
			audioCommon ac = s_fish.AddComponent<audioCommon>();
			ac.m_prefixGoodNight = "Fish";
			ac.m_asBG = s_fish.AddComponent<AudioSource>();
			ac.m_acLightSwitch = new AudioClip { name = "switch" };
			GameObject bright = Game.Object("fish_bright", typeof(MeshRenderer));
			bright.tag = "BrightFish";
			bright.renderer.sharedMaterial.mainTexture = new Texture2D(2, 2) { name = "Fish_bright" };
			Game.Box("goLight", new Vector3(-5, 3, 0));
			Game.Box("goBack", new Vector3(-5, -3, 0));
		});
		Host.LoadScene("Fish", false);
		Host.Step();
	}

	static string Anim() { return s_fish.GetComponent<Animator>().currentState; }
	static bool Dark() { return GameObject.Find("fish_bright").renderer.material.mainTexture.name == "Fish_dark"; }

	[Fact]
	public void FishSleepsStaysAsleepAndReturnsByGoBackOrBackKey()
	{
		Game.Reset();
		// With LangSays DE the good-night clip heard is the prefix plus the language, Fish_DE.
		PlayerPrefs.SetString("LangSays", "DE");
		Host.RegisterScene("Setting", () => { });
		Fish();
		Game.Touch(GameObject.Find("goLight"));
		Assert.True(Dark());
		Assert.Equal("startSleep", Anim());
		Assert.True(Game.Saw("audio ClownFishExport_an01: switch"));
		Host.Run(2f);
		Assert.True(Game.Saw("audio ClownFishExport_an01: Fish_DE"));
		// The reload keeps the light off: the fish comes back dark and already in sleepLoop.
		Fish();
		Assert.True(Dark());
		Assert.Equal("sleepLoop", Anim());
		Game.Touch(GameObject.Find("goBack"));
		Assert.True(I_Intro_SceneSelection.IsSetting);
		Host.Run(2.2f);
		Assert.Equal("Setting", Application.loadedLevelName);
		// Cleared so the Escape check below proves the key sets it again.
		I_Intro_SceneSelection.IsSetting = false;
		Fish();
		Input.FeedKey(KeyCode.Escape);
		Host.Run(2.2f);
		Assert.True(I_Intro_SceneSelection.IsSetting);
		Assert.Equal("Setting", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WithThePurchaseAutoPlayPutsTheFishToSleepAndTheEndingStarts()
	{
		PurchaseTests.Buy();
		// Together with the next line this leaves only the fish's light on, so putting it to sleep
		// is the last step before the ending.
		IntroEndingTests.LightsOff(true);
		O_FishPlay.s_estatusLight = ELightStatus.On;
		IntroEndingTests.Load("Setting");
		Assert.False(I_Intro_OpenCollider.isendding);
		J_MENU_Control.isautoplay = true;
		Fish();
		// With isautoplay set the test only starts clips: about 5 s of idle leads into startSleep,
		// and about 5 s of sleepLoop loads Setting with the ending begun.
		s_fish.SendMessage("animBegin", "idle");
		Host.Run(5.1f);
		Assert.Equal("startSleep", Anim());
		s_fish.SendMessage("animBegin", "sleepLoop");
		Host.Run(5.2f);
		Assert.Equal("Setting", Application.loadedLevelName);
		Assert.True(I_Intro_OpenCollider.isendding);
		Assert.Empty(Host.Errors);
	}
}

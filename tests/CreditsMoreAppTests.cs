/*
 * Drives the credits and the more-apps screen through a host that steps frames and simulated time,
 * then checks alphas, textures, volumes and the loaded scene. Page builds a credits page as a
 * transparent picture with a text child. Its animChain1 and, when it has a stay time, an
 * animChain2 pass control to the next page, so the tests chain pages by nesting Page calls.
 * BuildMoreApp lays out a Menu with a rising panel and a MoreApp whose fields are wired to it. The
 * picture tests write small JPEG headers into the player's data folders before loading.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CreditsMoreAppTests
{
	// A page: a picture with a text child, both transparent until the chain brightens them.
	static GameObject Page(string name, float stay, GameObject next)
	{
		// Each page's animChain1 gets m_tmToBright = 1, and its m_goNotify stays unset unless a
		// caller wires it, as the tests do for seite1_BG and seite1.
		GameObject go = Game.Object(name, typeof(MeshRenderer), typeof(animChain1));
		go.renderer.material.color = new Color(1, 1, 1, 0);
		GameObject text = Game.Object(name + "_text", typeof(MeshRenderer));
		text.renderer.material.color = new Color(1, 1, 1, 0);
		text.transform.parent = go.transform;
		go.GetComponent<animChain1>().m_tmToBright = 1;
		// A stay of 0 adds no animChain2, so such a page, like seite1_BG, has nothing that darkens
		// it or hands on; a positive stay adds one whose next may be null for the last page.
		if (stay > 0)
		{
			animChain2 chain = go.AddComponent<animChain2>();
			chain.m_StayTime = stay;
			chain.m_tmToDark = 1;
			chain.m_goNotify = next;
		}
		return go;
	}

	/// <summary>
	/// Reads only the named object's own material, so a page's text is checked under its own name,
	/// e.g. seite1_text.
	/// </summary>
	static float Alpha(string name) { return GameObject.Find(name).renderer.material.color.a; }

	[Fact]
	public void TheCreditsRunFromTheFirstPageToTheMenuAndATapSkipsAPage()
	{
		Game.Reset();
		Host.RegisterScene("Menu", () => { });
		Host.RegisterScene("Credits", () =>
		{
			Game.Camera();
			Game.Object("Credits", typeof(CreditsPlay));
			Game.Box("goTrigger", new Vector3(0, 0, 5)).transform.localScale = new Vector3(20, 20, 1);
			Game.Object("4:3");
			Game.Object("DarkObj", typeof(MeshRenderer), typeof(H_UI_DarkObj));
			Game.Object("goToMenu", typeof(backToMenu));
			// seite3 is built first so it can be passed as seite2's next; the nesting on the next
			// line then builds seite2, seite1 and seite1_BG from the inside out.
			GameObject last = Page("seite3", 3, null);
			GameObject bg = Page("seite1_BG", 0, Page("seite1", 3, Page("seite2", 3, last)));
			// The background's chain is what wakes seite1, found by name because Page returned
			// only the outer object.
			bg.GetComponent<animChain1>().m_goNotify = GameObject.Find("seite1");
		});
		Host.LoadScene("Credits", false);
		// In simulated seconds: the background is still transparent at 0.8 and fully lit by 1.9,
		// and seite1's text is fully lit by 3.0 while seite2 is still transparent.
		Host.Run(0.8f);
		Assert.Equal(0f, Alpha("seite1_BG"));
		Host.Run(1.1f);
		Assert.Equal(1f, Alpha("seite1_BG"));
		Host.Run(1.1f);
		Assert.Equal(1f, Alpha("seite1_text"));
		Assert.Equal(0f, Alpha("seite2"));

		// t=3: a tap hides seite1 at once and starts seite2; seite1's own hide at 4.9 does nothing.
		Game.Click(GameObject.Find("goTrigger"));
		// Counting from the tap, seite2 is lit by 1.1 s and still lit at 2.6 s, and seite3 is lit
		// by about 4.1 s.
		Host.Run(1.1f);
		Assert.Equal(0f, Alpha("seite1_text"));
		Assert.Equal(1f, Alpha("seite2"));
		Host.Run(1.5f);
		Assert.Equal(1f, Alpha("seite2"));
		Assert.Equal(0f, Alpha("seite3"));
		Host.Run(1.5f);
		Assert.Equal(1f, Alpha("seite3"));

		// seite3 is the last page: after its stay the screen darkens and Menu comes 2.1 s later.
		Host.Run(2.5f);
		// 2.5 s into the last stretch Credits is still loaded; Menu is expected only by 4.7 s.
		Assert.Equal("Credits", Application.loadedLevelName);
		Host.Run(2.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnimChain1NotifiesAfterItsTimeOrOnceItsPageHasFadedOut()
	{
		Game.Reset();
		Game.Camera();
		Game.Object("Credits", typeof(CreditsPlay));
		// second is created first but is woken by first's animChain1, not by a Page argument;
		// first's animChain2 wakes title after its stay of 1 s.
		GameObject second = Page("seite2", 0, null), first = Page("seite1", 1, Page("title", 0, null));
		GameObject bg = Page("seite1_BG", 0, null);
		// Two notify modes: the background's event 2 with m_NotifyTime = 0.3 s, and seite1's event
		// 1, which the assertions below show waiting for that page's fade-out.
		bg.GetComponent<animChain1>().m_iNotifyEvent = 2;
		bg.GetComponent<animChain1>().m_NotifyTime = 0.3f;
		bg.GetComponent<animChain1>().m_goNotify = first;
		first.GetComponent<animChain1>().m_iNotifyEvent = 1;
		first.GetComponent<animChain1>().m_goNotify = second;
		Host.Run(1.2f);
		// At 1.2 s the background is not yet fully lit while seite1 already shows, so seite1 was
		// woken before the background finished.
		Assert.True(Alpha("seite1_BG") < 1 && Alpha("seite1") > 0);
		Host.Run(1.8f);
		// By 3.0 s title has been woken by the animChain2, but seite2 is still dark.
		Assert.True(Alpha("title") > 0);
		Assert.Equal(0f, Alpha("seite2"));
		Host.Run(1.3f);
		// By 4.3 s seite1's text is dark and seite2 fully lit.
		Assert.Equal(0f, Alpha("seite1_text"));
		Assert.Equal(1f, Alpha("seite2"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SeitePagesHandOnEverySixSecondsThenTheSceneDarkens()
	{
		Game.Reset();
		Game.Camera();
		Game.Object("Credits", typeof(CreditsPlay));
		// seite1_BG here has only an animChain1 and no renderer; the checks are on the SeitePlay
		// pages and DarkObj.
		Game.Object("seite1_BG", typeof(animChain1));
		GameObject dark = Game.Object("DarkObj", typeof(MeshRenderer), typeof(H_UI_DarkObj));
		GameObject second = Game.Object("seite2", typeof(MeshRenderer), typeof(SeitePlay));
		GameObject first = Game.Object("seite1", typeof(MeshRenderer), typeof(SeitePlay));
		// Only first has a successor, so second is the last page.
		first.GetComponent<SeitePlay>().m_goNotify = second;
		// One frame is stepped before turnBright is sent, so the message reaches components that
		// have already run a frame.
		Host.Step();
		first.SendMessage("turnBright");
		// By 7.1 s first has handed on: it is dark and second lit, with DarkObj still clear.
		Host.Run(7.1f);
		Assert.Equal(0f, first.renderer.material.color.a);
		Assert.Equal(1f, second.renderer.material.color.a);
		Assert.Equal(0f, dark.renderer.material.color.a);
		// second is still lit at 11.9 s and dark by 14.2 s, when DarkObj has fully covered the
		// scene because no page follows it.
		Host.Run(4.8f);
		Assert.Equal(1f, second.renderer.material.color.a);
		Host.Run(2.3f);
		Assert.Equal(0f, second.renderer.material.color.a);
		Assert.Equal(1f, dark.renderer.material.color.a);
		Assert.Empty(Host.Errors);
	}

	// A JPEG's start and frame header: all the player reads to size the texture.
	static byte[] Jpeg(int w, int h) { return new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 11, 8, (byte)(h >> 8), (byte)h, (byte)(w >> 8), (byte)w, 1, 1, 0x11, 0, 0xFF, 0xD9 }; }

	/// <summary>
	/// The panel starts at y = -3 with the tappable appimg box and showimg as children, so they
	/// move with it, and child starts inactive so a tap can be seen switching it on. setupBGMusic
	/// gets a BGMusic prefab with an AudioSource, which the volume checks reach through
	/// setupBGMusic.s_goMusic.
	/// </summary>
	static MoreApp BuildMoreApp()
	{
		Game.Camera();
		Game.Object("Main_menu", typeof(J_MENU_Control));
		Game.Object("goUITap", typeof(AudioSource), typeof(UITap));
		Game.Object("setupBGMusic", typeof(setupBGMusic)).GetComponent<setupBGMusic>().m_prefebMusic = Game.Prefab("BGMusic", "AudioSource");
		GameObject panel = Game.Object("panel");
		panel.transform.localPosition = new Vector3(0, -3, 0);
		Game.Box("appimg", new Vector3(0, -3, 0)).transform.parent = panel.transform;
		GameObject show = Game.Object("showimg", typeof(MeshRenderer));
		show.transform.parent = panel.transform;
		GameObject child = Game.Object("child");
		child.SetActive(false);
		MoreApp more = Game.Object("MoreApp", typeof(MoreApp)).GetComponent<MoreApp>();
		more.child = child;
		more.showimg = show;
		more.movegm = panel;
		return more;
	}

	/// <summary>
	/// Its width and height come from the JPEG header written before the load.
	/// </summary>
	static Texture Shown() { return GameObject.Find("showimg").renderer.material.mainTexture; }

	[Fact]
	public void TheStoredPictureIsShownAtItsRealSize()
	{
		Game.Reset();
		// The picture goes, as other.jpg of 120 by 90, into the persistentDataPath that Game.Reset
		// makes as a new folder for each test.
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "other.jpg"), Jpeg(120, 90));
		Host.RegisterScene("Menu", () => BuildMoreApp());
		Host.LoadScene("Menu", false);
		Host.Step();
		Assert.Equal(120, Shown().width);
		Assert.Equal(90, Shown().height);
		// Opening with FileShare.None throws an IOException while any other handle on the file is
		// open, so this checks that the player released other.jpg after reading it.
		using (File.Open(Path.Combine(Application.persistentDataPath, "other.jpg"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
		Assert.True(Game.Saw("audio Music: (no clip)"));	// the activity's AudioStart

		// In the macOS editor the pictures come from the data folder and the music starts.
		Application.platform = RuntimePlatform.OSXEditor;
		// dataPath now points at a new data folder inside the test's own folder, holding image.jpg
		// of 300 by 200; after the reload that size is shown instead of other.jpg's.
		Application.dataPath = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "data")).FullName;
		File.WriteAllBytes(Path.Combine(Application.dataPath, "image.jpg"), Jpeg(300, 200));
		Host.LoadScene("Menu", false);
		Host.Step();
		Assert.Equal(300, Shown().width);
		Assert.Equal(200, Shown().height);
		Assert.True(Game.Saw("audio Music: (no clip)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AppimgAnswersOnlyOnceThePanelHasRisen()
	{
		Game.Reset();
		Host.RegisterScene("Menu", () => BuildMoreApp());
		Host.LoadScene("Menu", false);
		GameObject appimg = GameObject.Find("appimg"), child = GameObject.Find("MoreApp").GetComponent<MoreApp>().child;
		// Taken now, from the object setupBGMusic spawned, so the volume can be read after the
		// taps.
		AudioSource bg = setupBGMusic.s_goMusic.audio;
		Host.Run(1.5f);
		// At 1.5 s the panel is still rising; the click, aimed where appimg is at that moment,
		// switches nothing on and plays no tap sound.
		Game.Click(appimg);
		Assert.False(child.activeSelf);
		Assert.False(Game.Saw("audio goUITap: (no clip)"));
		Host.Run(1f);
		// By 2.5 s the panel has reached y = 3.2, to three decimals, and the same click now
		// activates child and plays goUITap.
		Assert.Equal(3.2f, GameObject.Find("panel").transform.localPosition.y, 3);
		Game.Click(appimg);
		Assert.True(child.activeSelf);
		Assert.True(Game.Saw("audio goUITap: (no clip)"));
		Host.Run(2.1f);
		// 2.1 s after opening, the background music is silent; Hide_Collider brings it back to
		// full volume and deactivates child within another 2.1 s.
		Assert.Equal(0f, bg.volume);
		GameObject.Find("MoreApp").SendMessage("Hide_Collider");
		Host.Run(2.1f);
		Assert.Equal(1f, bg.volume);
		Assert.False(child.activeSelf);
		Assert.Empty(Host.Errors);
	}
}

/*
 * Tests several helpers that have no scene of their own. RSA.SimpleParseASN1 is reached by
 * reflection. RR_ScreenState's aspect and device readings are checked to stay as first computed
 * after a reset. funcCommon.loadDarkTexture is called on mixed objects. A small "Helpers" scene
 * checks the visibility counterparts, TouchContrl, the arrow swap, the star flash, FrameShot, the
 * button fade and I_Intro_Stars. Every part is checked through renderer state, scales, collider
 * names or flags.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	/// <summary>A DER element: tag, length, contents.</summary>
	static byte[] Der(byte tag, params byte[][] parts)
	{
		byte[] body = parts.SelectMany(p => p).ToArray();
		// DER length: one byte below 128, 0x81 plus one byte below 256, otherwise 0x82 plus two
		// big-endian bytes. For example, a body of 129 bytes gets 0x81 0x81 and one of 300 bytes
		// gets 0x82 0x01 0x2C. Bodies of 65536 bytes or more are not covered.
		byte[] len = body.Length < 128 ? new[] { (byte)body.Length } : body.Length < 256 ? new byte[] { 0x81, (byte)body.Length } : new byte[] { 0x82, (byte)(body.Length >> 8), (byte)body.Length };
		return new[] { tag }.Concat(len).Concat(body).ToArray();
	}

	[Fact]
	public void LibraryCallsGiveTheKeyTheScreenAndTheDarkTextures()
	{
		Game.Reset();
		RSAParameters key = new RSACryptoServiceProvider(1024).ExportParameters(false);
		// A leading zero keeps the INTEGER positive, because the top bit of a 1024-bit modulus is
		// always set. The parser is expected to return this 129-byte padded form.
		byte[] n = new byte[] { 0 }.Concat(key.Modulus).ToArray();
		// Nests the public key as SEQUENCE { SEQUENCE { OID, NULL }, BIT STRING { 0 unused bits,
		// SEQUENCE { INTEGER modulus, INTEGER exponent } } }.
		byte[] spki = Der(0x30, Der(0x30, Der(0x06, new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 1, 1, 1 }), new byte[] { 5, 0 }),
			Der(0x03, new byte[] { 0 }, Der(0x30, Der(0x02, n), Der(0x02, key.Exponent))));
		// Invoke copies the two out parameters back into args[1] and args[2], which is where the
		// asserts read them.
		object[] args = { Convert.ToBase64String(spki), null, null };
		typeof(MainScript).Assembly.GetType("RSA").GetMethod("SimpleParseASN1").Invoke(null, args); // internal, as Unity's scripts share one assembly
		Assert.Equal(n, args[1]);
		Assert.Equal(key.Exponent, args[2]);

		// Each resolution maps to a ratio name. Portrait 640x960 counts as _3to2, and 1280x800
		// (1.6) counts as _16to9.
		foreach (var c in new[] { Tuple.Create(1024, 768, "_4to3"), Tuple.Create(640, 960, "_3to2"), Tuple.Create(1920, 1080, "_16to9"), Tuple.Create(1280, 800, "_16to9") })
		{
			Game.Reset();
			Screen.SetResolution(c.Item1, c.Item2, true);
			Assert.Equal(c.Item3, RR_ScreenState.GetScreenSize().ToString());
			// Switching to 1024x768 without a reset leaves the answer unchanged, so the first
			// reading is kept.
			Screen.SetResolution(1024, 768, true);
			Assert.Equal(c.Item3, RR_ScreenState.GetScreenSize().ToString());
		}
		foreach (var c in new[] { Tuple.Create(450f, RR_ScreenState.EDeviceType.Phone), Tuple.Create(300f, RR_ScreenState.EDeviceType.Tablet) })
		{
			Game.Reset();
			Screen.SetResolution(1920, 1080, true);
			Screen.dpi = c.Item1;
			Assert.Equal(c.Item2, RR_ScreenState.GetDeviceType());
			// The second dpi is the other case's value (750 - 450 = 300, 750 - 300 = 450), yet the
			// type stays as first found.
			Screen.dpi = 750 - c.Item1;
			Assert.Equal(c.Item2, RR_ScreenState.GetDeviceType());
		}

		Game.Reset();
		// Four cases: a textured bear, an object with no renderer, a textured lamp and a renderer
		// with no texture.
		GameObject[] objects = { Game.Object("bear", typeof(MeshRenderer)), Game.Object("noRenderer"), Game.Object("lamp", typeof(MeshRenderer)), Game.Object("plain", typeof(MeshRenderer)) };
		objects[0].renderer.material.mainTexture = new Texture2D(4, 4) { name = "bear_bright" };
		objects[2].renderer.material.mainTexture = new Texture2D(4, 4) { name = "lamp_bright" };
		Material[] mats;
		Texture2D[] dark;
		funcCommon.loadDarkTexture(objects, out mats, out dark);
		// Only the bear gets a dark texture, named by swapping _bright for _dark. The lamp's slot
		// stays null even though it has a _bright texture.
		Assert.Equal(new[] { "bear_dark", null, null, null }, dark.Select(t => t ? t.name : null).ToArray());
		Assert.Equal(new[] { true, false, true, true }, mats.Select(m => (bool)m).ToArray());
		// The returned material is the renderer's own instance, not a copy.
		Assert.Same(objects[0].renderer.material, mats[0]);
	}

	static void Lift(string name, float y) { GameObject.Find(name).transform.localPosition = new Vector3(0, y, 0); }
	static bool Shown(string name) { return GameObject.Find(name).renderer.enabled; }

	[Fact]
	public void SceneHelpersFollowTheirCounterpartsTouchesAndClocks()
	{
		Game.Reset();
		Host.RegisterScene("Helpers", () =>
		{
			Game.Camera();
			foreach (string n in new[] { "lamp", "cup", "lone", "ball", "carrot", "hat", "Star_StarGlow", "Star_Light", "button" }) Game.Object(n, typeof(MeshRenderer));
			// The counterparts use both suffixes, _VIS and _Vis. "lone" has none, so it is the
			// case where SetVis finds no counterpart.
			Game.Object("lamp_VIS"); Game.Object("cup_Vis"); Game.Object("carrot_VIS");
			foreach (string n in new[] { "lamp", "cup", "lone" }) GameObject.Find(n).AddComponent<SetVis>();
			// Here the counterpart carries the script (SetVisByVisObj) and drives "ball" by name.
			Game.Object("ball_Vis", typeof(SetVisByVisObj));
			Game.Object("carrot_anim", typeof(Animator));
			GameObject.Find("carrot").AddComponent<testSetVIs>().m_animRabbit = GameObject.Find("carrot_anim").GetComponent<Animator>();
			GameObject group = Game.Object("visGroup", typeof(assingVis));
			for (int i = 0; i < 2; i++) { GameObject sub = Game.Object("sub" + i); sub.transform.parent = group.transform; Game.Object("hat_VIS").transform.parent = sub.transform; }
			GameObject.Find("Star_StarGlow").AddComponent<StarGlowing>();
			Game.Object("shot", typeof(SetVis), typeof(FrameShot));
			Game.Box("myarrow_up", new Vector3(-2, 0, 0)); Game.Box("myarrow_down", new Vector3(-2, 0, 0)); Game.Object("arrows", typeof(testArrow));
			// The button starts transparent so the fade-in can be seen.
			GameObject.Find("button").renderer.material.color = new Color(1, 1, 1, 0);
			Game.Object("fade", typeof(H_UI_ButtonFadeEffect)).transform.parent = GameObject.Find("button").transform;
			GameObject loc = Game.Object("10starLoc"), stars = Game.Object("stars", typeof(I_Intro_Stars));
			// The ten locators are scaled 1 to 10. The star assertions later use this range.
			for (int i = 0; i < 10; i++) { GameObject c = Game.Object("loc" + i); c.transform.parent = loc.transform; c.transform.localScale = Vector3.one * (i + 1); }
			for (int i = 0; i < 3; i++) { GameObject c = Game.Object("star" + i); c.transform.parent = stars.transform; Game.Object("glow" + i).transform.parent = c.transform; }
		});
		Host.LoadScene("Helpers", false);
		Host.Step();

		// _VIS / _Vis counterparts above local y 0.5 show their renderers; without one nothing changes.
		foreach (string n in new[] { "lamp_VIS", "cup_Vis", "ball_Vis", "carrot_VIS", "hat_VIS" }) Lift(n, 1);
		Host.Step();
		Assert.True(Shown("lamp") && Shown("cup") && Shown("ball") && Shown("carrot") && Shown("hat"));
		Assert.Single(GameObject.Find("hat").GetComponents<SetVis>());
		foreach (string n in new[] { "lamp_VIS", "cup_Vis", "ball_Vis", "carrot_VIS", "hat_VIS" }) Lift(n, 0.2f);
		Host.Step();
		Assert.False(Shown("lamp") || Shown("cup") || Shown("ball") || Shown("carrot") || Shown("hat"));
		Assert.True(Shown("lone"));

		// TouchContrl names the collider under a touch that began or ended, else null.
		Vector3 up = Game.ScreenPoint(GameObject.Find("myarrow_up"));
		Input.FeedTouch(TouchPhase.Began, up);
		Assert.Equal("myarrow_up", TouchContrl.SingleTouchCtrl().ColliderName());
		// A touch that has only begun reports a ColliderName but no UpColliderName.
		Assert.Null(TouchContrl.SingleTouchCtrl().UpColliderName());
		Host.Step();
		// The touch ends at the screen origin, where no collider lies, so nothing is reported.
		Input.FeedTouch(TouchPhase.Ended, new Vector3(0, 0, 0));
		Assert.Null(TouchContrl.SingleTouchCtrl().UpColliderName());
		Host.Step();

		// testArrow swaps the arrows while the button is down.
		Input.FeedMouseDown(up);
		Host.Step();
		Assert.True(!GameObject.Find("myarrow_up") && GameObject.Find("myarrow_down"));
		Input.FeedMouseUp(up);
		Host.Step();
		Assert.True(GameObject.Find("myarrow_up") && !GameObject.Find("myarrow_down"));

		// The star and its light flash together; the shot lasts 0.2 s; the button fades in at start and out on request.
		FrameShot.startShot();
		string flashes = "";
		// Over 300 frames the glow and the light must match on every frame, and both states must
		// occur.
		for (int i = 0; i < 300; i++)
		{
			Host.Step();
			Assert.Equal(Shown("Star_StarGlow"), Shown("Star_Light"));
			flashes += Shown("Star_Light") ? "1" : "0";
			// The 0.2 s shot is still on at the ninth step and over by the thirteenth.
			if (i == 8) Assert.True(FrameShot.s_bStarted);
			if (i == 12) Assert.False(FrameShot.s_bStarted);
		}
		Assert.Contains("0", flashes);
		Assert.Contains("1", flashes);
		Assert.Equal(1f, GameObject.Find("button").renderer.material.color.a);
		// The fade-out brings the button's alpha from 1 to 0 within 1.1 s.
		GameObject.Find("fade").SendMessage("ButtonObjFadeOut");
		Host.Run(1.1f);
		Assert.Equal(0f, GameObject.Find("button").renderer.material.color.a);

		// I_Intro_Stars: each child takes the last child's scale, its own child one of 10starLoc's.
		GameObject.Find("star2").transform.localScale = Vector3.one * 0.5f;
		Host.Step();
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal(0.5f, GameObject.Find("star" + i).transform.localScale.x);
			Assert.InRange(GameObject.Find("glow" + i).transform.localScale.x, 1f, 10f);
		}
		Assert.Empty(Host.Errors);
	}
}

using UnityEngine;
using Xunit;

public class MenuTests
{
	static GameObject s_goBear, s_goLang, s_goFar, s_goOther;

	static void BuildMenu()
	{
		Game.Camera();
		Game.Object("Menu", typeof(MainScript));
		Game.Object("goVersion").AddComponent<TextMesh>();
		s_goBear = Game.Box("goBear", new Vector3(-2, 0, 0));
		s_goLang = Game.Box("goLang", new Vector3(2, 0, 0));
		s_goFar = Game.Box("goLion", new Vector3(0, 2, 200));
		s_goOther = Game.Box("goNothing", new Vector3(0, -2, 0));
	}

	static string LoadAfterClick(System.Func<GameObject> pick)
	{
		Game.Reset();
		Host.RegisterScene("Menu", BuildMenu);
		foreach (string scene in new[] { "Bear", "LangSetting", "Lion" }) Host.RegisterScene(scene, () => { });
		Host.LoadScene("Menu", false);
		Host.Step();
		Game.Click(pick());
		Host.Step();
		return Application.loadedLevelName;
	}

	[Fact]
	public void ClicksOnTheHousesOpenTheirScenes()
	{
		Assert.Equal("Bear", LoadAfterClick(() => s_goBear));
		Assert.Equal("LangSetting", LoadAfterClick(() => s_goLang));
		Assert.Equal("Menu", LoadAfterClick(() => s_goFar));
		Assert.Equal("Menu", LoadAfterClick(() => s_goOther));
	}

	[Fact]
	public void VersionTextIsShown()
	{
		LoadAfterClick(() => s_goOther);
		Assert.Equal("1.9.", GameObject.Find("goVersion").GetComponent<TextMesh>().text);
	}
}

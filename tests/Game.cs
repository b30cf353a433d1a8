// Test helpers: a fresh player for each test, and the host's taps.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	/// <summary>Destroys every object, puts every static of the game and the stand-in back to its first value, and gives the player an empty data folder.</summary>
	public static void Reset()
	{
		Host.Reset();
		foreach (Assembly a in new[] { typeof(MainScript).Assembly, typeof(Host).Assembly })
			foreach (Type t in a.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
			}
		Host.Log = s => { };
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		PlayerPrefs.Reload();
		UnityEngine.Random.s_random = new System.Random(1);
	}

	public static GameObject Object(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>An orthographic main camera at the origin, looking down +z.</summary>
	public static Camera Camera()
	{
		GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
		go.transform.position = new Vector3(0, 0, -10);
		return go.AddComponent<Camera>();
	}

	/// <summary>A box collider of the given name at a world position.</summary>
	public static GameObject Box(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>();
		return go;
	}

	public static Vector3 ScreenPoint(GameObject go) { return UnityEngine.Camera.main.WorldToScreenPoint(go.transform.position); }

	/// <summary>A mouse click on the object: button down in one frame, up in the next.</summary>
	public static void Click(GameObject go)
	{
		Vector3 at = ScreenPoint(go);
		Input.FeedMouseDown(at);
		Host.Step();
		Input.FeedMouseUp(at);
		Host.Step();
	}

	/// <summary>A tap with a finger: a touch that begins in one frame and ends in the next.</summary>
	public static void Touch(GameObject go)
	{
		Vector3 at = ScreenPoint(go);
		Input.FeedTouch(TouchPhase.Began, at);
		Host.Step();
		Input.FeedTouch(TouchPhase.Ended, at);
		Host.Step();
	}

	public static bool Saw(string record) { return Host.Records.Contains(record); }

	/// <summary>A prefab asset such as a scene's field holds: a placeholder listing its components, in a Resources folder of the test.</summary>
	public static GameObject Prefab(string name, string components)
	{
		string dir = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "assets")).FullName;
		File.WriteAllText(Path.Combine(dir, name + ".prefab"), components);
		if (!Host.ResourceFolders.Contains(dir)) Host.ResourceFolders.Add(dir);
		return (GameObject)Resources.Load(name);
	}
}

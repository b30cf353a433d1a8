// Stand-in for Unity's Application, Time, Input, Screen, Debug, PlayerPrefs and Resources: the
// player's own services. Device values are plain settable fields for the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Hungarian, Unknown }

	public class AsyncOperation : YieldInstruction
	{
		internal string m_scene;
		internal bool m_additive;
		public bool allowSceneActivation = true;
		public bool isDone;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string dataPath = AppDomain.CurrentDomain.BaseDirectory;
		static string s_persistentDataPath = Path.Combine(Path.GetTempPath(), "player-data");
		/// <summary>The player's data folder; like a device's, it exists once asked for.</summary>
		public static string persistentDataPath { get { Directory.CreateDirectory(s_persistentDataPath); return s_persistentDataPath; } set { s_persistentDataPath = value; } }

		public static void LoadLevel(string name) { Queue(name, false); }
		public static void LoadLevelAdditive(string name) { Queue(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, false); }
		static AsyncOperation Queue(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation { m_scene = name, m_additive = additive };
			Host.s_loads.Add(op);
			return op;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static float dpi = 132;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		/// <summary>
		/// The fullscreen argument is ignored here; Unity also switches full-screen mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// A null message throws here on ToString, unlike Unity, which logs it as "Null".
		/// </summary>
		public static void LogError(object message) { Host.Errors.Add(message.ToString()); Log("Error: " + message); }
	}

	/// <summary>Kept in a file under persistentDataPath, so values survive a restart.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) s_values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return s_values;
			}
		}
		/// <summary>
		/// Each set writes the file at once here, whereas Unity writes PlayerPrefs to disk only on
		/// Save or when the app quits.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			Host.Trace("PlayerPrefs " + key + " = " + value);
			Save();
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)).ToArray());
		}
		/// <summary>Forgets the values read, so the next call reads the file again (as after a restart).</summary>
		public static void Reload() { s_values = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Values.ContainsKey(key) && int.TryParse(Values[key], out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.ContainsKey(key) ? Values[key] : defaultValue; }
	}

	/// <summary>Loads from Resources/ in the data folder: path plus any extension, or null, as Unity does.</summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object cached;
			if (s_cache.TryGetValue(path, out cached)) return cached;
			foreach (string root in Host.ResourceFolders)
			{
				string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
				if (!Directory.Exists(dir)) continue;
				string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
				if (file == null) continue;
				Object o = Make(file, Path.GetFileName(path));
				if (o != null) s_cache[path] = o;
				return o;
			}
			return null;
		}
		/// <summary>
		/// Nothing is unloaded here and the operation is already done, unlike Unity, which frees
		/// unreferenced assets over time.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		static Object Make(string file, string name)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".prefab": return Prefab(File.ReadAllLines(file), name);
				case ".wav": case ".ogg": case ".mp3": return new AudioClip { name = name };
				case ".png": case ".jpg": case ".jpeg":
					Texture2D tex = new Texture2D(2, 2) { name = name };
					byte[] bytes = File.ReadAllBytes(file);
					if (bytes.Length > 0) tex.LoadImage(bytes);
					return tex;
			}
			return null;
		}

		/// <summary>A prefab file lists a component type a line; "Child/Path: Type" puts it on a child made on the way; "member=value" words after the type set its serialized fields.</summary>
		static GameObject Prefab(string[] lines, string name)
		{
			GameObject root = new GameObject(name, true);
			List<Action> sets = new List<Action>();
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				GameObject go = root;
				int colon = line.IndexOf(':');
				if (colon >= 0)
				{
					foreach (string part in line.Substring(0, colon).Trim().Split('/'))
					{
						Transform child = go.transform.Find(part);
						if (child == null)
						{
							child = new GameObject(part, true).transform;
							child.m_parent = go.transform;
							go.transform.m_children.Add(child);
						}
						go = child.gameObject;
					}
					line = line.Substring(colon + 1).Trim();
				}
				if (line.Length == 0) continue;
				string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				Type t = Host.FindType(words[0]);
				if (t == null) { Debug.LogError("prefab " + name + ": no component " + line); continue; }
				Component c = t == typeof(Transform) ? go.transform : (Component)Activator.CreateInstance(t);
				if (c.m_go == null) { c.m_go = go; go.m_components.Add(c); }
				foreach (string word in words.Skip(1)) sets.Add(() => Set(root, c, word));
			}
			foreach (Action set in sets) set();
			return root;
		}

		/// <summary>A serialized value after the type, "member=value": a number, flag, word, x,y,z, or the path of a child of the prefab for a reference.</summary>
		static void Set(GameObject root, Component c, string word)
		{
			string[] kv = word.Split(new[] { '=' }, 2);
			MemberInfo m = c.GetType().GetMember(kv[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)[0];
			Type type = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
			object v;
			if (type == typeof(Vector3)) { float[] f = kv[1].Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); v = new Vector3(f[0], f[1], f[2]); }
			else if (typeof(Object).IsAssignableFrom(type))
			{
				GameObject go = root.transform.Find(kv[1]).gameObject;
				v = type == typeof(GameObject) ? (object)go : go.GetComponent(type);
			}
			else v = Convert.ChangeType(kv[1], type, CultureInfo.InvariantCulture);
			if (m is FieldInfo) ((FieldInfo)m).SetValue(c, v); else ((PropertyInfo)m).SetValue(c, v, null);
		}
	}
}

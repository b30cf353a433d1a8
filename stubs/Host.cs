// Stand-in for the Unity player loop: what the engine does between the scripts. The host (the
// example or a test) registers the code that builds each scene, feeds input and steps frames;
// this class calls Awake, Start, Update, LateUpdate, Invoke and coroutines, destroys objects at
// the end of a frame and switches scenes. Log receives what the player would print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> Log = Console.WriteLine;
		public static readonly List<string> Records = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> ResourceFolders = new List<string> { System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") };
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static List<KeyValuePair<float, Object>> s_destroyQueue = new List<KeyValuePair<float, Object>>();
		internal static List<AsyncOperation> s_loads = new List<AsyncOperation>();
		static bool s_loading;

		/// <summary>Prints and keeps a line of what the player did.</summary>
		public static void Trace(string line) { Records.Add(line); Log(line); }

		public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

		/// <summary>Forgets every object, scene, pending load and input: a fresh player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_all.ToArray()) go.DestroyNow();
			s_scenes.Clear(); s_destroyQueue.Clear(); s_loads.Clear(); Records.Clear(); Errors.Clear();
			Resources.s_cache.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
			Input.Clear();
			Application.loadedLevelName = "";
		}

		/// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes, the scene's code builds the new ones, then they wake.</summary>
		public static void LoadScene(string name, bool additive)
		{
			if (!s_scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' is not registered"); return; }
			if (!additive)
				foreach (GameObject go in GameObject.s_all.ToArray())
					if (go.transform.parent == null && !go.m_keep) go.DestroyNow();
			if (!additive) Application.loadedLevelName = name;
			Trace("scene " + name + (additive ? " (additive)" : ""));
			bool was = s_loading;
			s_loading = true;
			try { s_scenes[name](); } finally { s_loading = was; }
			if (!was) foreach (GameObject go in GameObject.s_all.ToArray()) if (go.transform.parent == null && go.activeInHierarchy) AwakeTree(go);
			if (!was) MainActivity.SceneLoaded();
		}

		/// <summary>One frame: Start, Update, invokes, coroutines, LateUpdate, then destroys and scene loads.</summary>
		public static void Step(float dt = 0.02f)
		{
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (MonoBehaviour mb in Live()) if (!mb.m_started && Runs(mb)) { mb.m_started = true; Call(mb, "Start", null); }
			foreach (MonoBehaviour mb in Live()) if (mb.m_started && Runs(mb)) Call(mb, "Update", null);
			foreach (MonoBehaviour mb in Live())
				foreach (MonoBehaviour.Invocation inv in mb.m_invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
				{
					if (mb.m_destroyed || !mb.m_invokes.Contains(inv)) continue;
					if (inv.rate > 0) inv.at += inv.rate; else mb.m_invokes.Remove(inv);
					Call(mb, inv.method, null);
				}
			foreach (MonoBehaviour mb in Live())
				foreach (MonoBehaviour.Routine r in mb.m_routines.ToArray())
					if (mb.gameObject.activeInHierarchy && !mb.m_destroyed && r.frame < Time.frameCount && r.waitUntil <= Time.time && (r.www == null || r.www.isDone)) Advance(mb, r);
			foreach (MonoBehaviour mb in Live()) if (mb.m_started && Runs(mb)) Call(mb, "LateUpdate", null);
			Input.EndFrame();
			EndFrame();
		}

		/// <summary>The app goes to the background (true) or comes back (false): every running script hears OnApplicationPause, then the activity sends its message.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Live()) if (Runs(mb)) Call(mb, "OnApplicationPause", paused);
			MainActivity.Pause(paused);
		}

		/// <summary>Steps frames for the given number of seconds.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		static void EndFrame()
		{
			foreach (KeyValuePair<float, Object> d in s_destroyQueue.ToArray())
				if (d.Key <= Time.time) { s_destroyQueue.Remove(d); d.Value.DestroyNow(); }
			// Loads finish in the order they were asked for: one held back holds back those after it.
			foreach (AsyncOperation op in s_loads.ToArray())
			{
				if (!op.allowSceneActivation) break;
				s_loads.Remove(op);
				op.isDone = true;
				LoadScene(op.m_scene, op.m_additive);
			}
		}

		static MonoBehaviour[] Live()
		{
			return GameObject.s_all.Where(go => go.activeInHierarchy).SelectMany(go => go.m_components.OfType<MonoBehaviour>()).Where(mb => mb.m_awoken).ToArray();
		}
		static bool Runs(MonoBehaviour mb) { return !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		internal static void Awake(MonoBehaviour mb)
		{
			if (s_loading || mb.m_awoken) return;
			mb.m_awoken = true;
			Call(mb, "Awake", null);
			if (mb.enabled) Call(mb, "OnEnable", null);
		}
		internal static void AwakeTree(GameObject go)
		{
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>()) Awake(mb);
		}

		internal static MethodInfo Method(Type t, string name)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a script's method by name with 0 or 1 argument, as SendMessage and Invoke do; false when it has none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			object result = CallReturn(mb, name, arg);
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			return true;
		}
		internal static object CallReturn(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e)
			{
				Errors.Add(mb.GetType().Name + "." + name + ": " + e.InnerException);
				Debug.LogError(e.InnerException.ToString());
				return null;
			}
		}

		internal static void Advance(MonoBehaviour mb, MonoBehaviour.Routine r)
		{
			r.www = null;
			r.frame = Time.frameCount;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Errors.Add(mb.GetType().Name + " coroutine: " + e); Debug.LogError(e.ToString()); more = false; r.stack.Clear(); }
				if (!more) { if (r.stack.Count > 0) r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds) r.waitUntil = Time.time + ((WaitForSeconds)y).m_seconds;
				else if (y is WWW) r.www = (WWW)y;
				else if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				return;
			}
			r.handle.m_done = true;
			mb.m_routines.Remove(r);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types) if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}
	}
}

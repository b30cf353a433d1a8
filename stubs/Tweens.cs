// Stand-ins for the tween plug-ins iTween and LeanTween, and the expansion-file plug-in
// GooglePlayDownloader. A tween is a component on its target that moves a value over frames with
// the named easing, then sends its completion.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;

static class Easing
{
	/// <summary>Eases t in [0,1] by a name such as easeInOutQuad; unknown names stay linear.</summary>
	public static float Value(string name, float t)
	{
		t = Mathf.Clamp01(t);
		Func<float, float> f = x => x;
		if (name.EndsWith("Quad")) f = x => x * x;
		else if (name.EndsWith("Cubic")) f = x => x * x * x;
		else if (name.EndsWith("Quart")) f = x => x * x * x * x;
		else if (name.EndsWith("Quint")) f = x => x * x * x * x * x;
		else if (name.EndsWith("Sine")) f = x => 1 - (float)Math.Cos(x * Math.PI / 2);
		else if (name.EndsWith("Expo")) f = x => x == 0 ? 0 : (float)Math.Pow(2, 10 * (x - 1));
		if (name.StartsWith("easeInOut")) return t < 0.5f ? f(t * 2) / 2 : 1 - f((1 - t) * 2) / 2;
		if (name.StartsWith("easeOut")) return 1 - f(1 - t);
		return name.StartsWith("easeIn") ? f(t) : t;
	}
}

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, linear }

	Hashtable m_args;
	bool m_audio;
	float m_start, m_time, m_from;
	bool m_begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Fades the alpha of the target's renderers' material colours.</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	/// <summary>Moves the volume of the target's AudioSource.</summary>
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, true); }
	/// <summary>
	/// The pitch argument is never read: only the volume moves, unlike iTween's AudioTo, which
	/// tweens pitch as well.
	/// </summary>
	public static void AudioTo(GameObject target, float volume, float pitch, float time) { AudioTo(target, Hash("volume", volume, "pitch", pitch, "time", time)); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	static void Launch(GameObject target, Hashtable args, bool audio)
	{
		iTween t = target.AddComponent<iTween>();
		t.m_args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		t.m_audio = audio;
		t.m_time = Number(t.m_args, "time", 1f);
		t.m_start = Time.time + Number(t.m_args, "delay", 0f);
	}
	static float Number(Hashtable args, string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	void Update()
	{
		if (Time.time < m_start) return;
		if (!m_begun) { m_begun = true; m_start = Time.time; m_from = Current(); }
		float to = Number(m_args, m_audio ? "volume" : "alpha", m_audio ? 1f : 0f);
		float k = m_time <= 0 ? 1 : (Time.time - m_start) / m_time;
		Apply(m_from + (to - m_from) * Easing.Value(m_args.ContainsKey("easetype") ? m_args["easetype"].ToString() : "easeOutExpo", k));
		if (k < 1) return;
		Destroy(this);
		if (m_args.ContainsKey("oncomplete"))
		{
			GameObject target = m_args.ContainsKey("oncompletetarget") ? (GameObject)m_args["oncompletetarget"] : gameObject;
			target.SendMessage((string)m_args["oncomplete"], m_args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	AudioSource Source { get { return m_args.ContainsKey("audiosource") ? (AudioSource)m_args["audiosource"] : audio; } }
	float Current()
	{
		if (m_audio) return Source == null ? 0 : Source.volume;
		Renderer r = GetComponentsInChildren<Renderer>().FirstOrDefault();
		return r == null ? 0 : r.material.color.a;
	}
	void Apply(float value)
	{
		if (m_audio) { if (Source != null) Source.volume = value; return; }
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			Color c = r.material.color;
			c.a = value;
			r.material.color = c;
		}
	}
}

public enum LeanTweenType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine }

public class LTDescr
{
	internal float m_from, m_to, m_time, m_start;
	internal Action<float> m_update;
	internal Action m_complete;
	internal string m_ease = "linear";
	public LTDescr setEase(LeanTweenType ease) { m_ease = ease.ToString(); return this; }
	public LTDescr setOnComplete(Action onComplete) { m_complete = onComplete; return this; }
}

public class LeanTween : MonoBehaviour
{
	readonly System.Collections.Generic.List<LTDescr> m_tweens = new System.Collections.Generic.List<LTDescr>();

	/// <summary>
	/// Here each tweened object gets its own LeanTween component that runs its tweens, while
	/// LeanTween runs every tween from one shared object of its own.
	/// </summary>
	public static LTDescr moveLocalY(GameObject go, float to, float time)
	{
		return Add(go, go.transform.localPosition.y, to, time, y => { Vector3 p = go.transform.localPosition; p.y = y; go.transform.localPosition = p; });
	}
	public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Add(go, from, to, time, callOnUpdate);
	}
	static LTDescr Add(GameObject go, float from, float to, float time, Action<float> update)
	{
		LeanTween runner = go.GetComponent<LeanTween>();
		if (!runner) runner = go.AddComponent<LeanTween>();
		LTDescr d = new LTDescr { m_from = from, m_to = to, m_time = time, m_start = Time.time, m_update = update };
		runner.m_tweens.Add(d);
		return d;
	}

	void Update()
	{
		foreach (LTDescr d in m_tweens.ToArray())
		{
			float k = d.m_time <= 0 ? 1 : (Time.time - d.m_start) / d.m_time;
			d.m_update(d.m_from + (d.m_to - d.m_from) * Easing.Value(d.m_ease, k));
			if (k < 1) continue;
			m_tweens.Remove(d);
			if (d.m_complete != null) d.m_complete();
		}
	}
}

/// <summary>Expansion files live in obb/ under persistentDataPath; there is no Play store, so a fetch is only recorded.</summary>
public static class GooglePlayDownloader
{
	public static string GetExpansionFilePath()
	{
		string path = Path.Combine(Application.persistentDataPath, "obb");
		return Directory.Exists(path) ? path : null;
	}
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null || !Directory.Exists(expansionFilePath)) return null;
		// Takes the first main*.obb in the folder, whereas the plug-in builds one exact file name
		// from the app's version code and package and returns null if that file is absent.
		return Directory.GetFiles(expansionFilePath, "main*.obb").FirstOrDefault();
	}
	public static void FetchOBB() { Host.Trace("obb fetch requested"); }
}

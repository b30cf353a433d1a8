// Stand-in for Unity's Input: mouse buttons and position, keys and touches, fed by the host for
// the next frame and cleared after it. A touch also acts as mouse button 0, as Unity does on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, A, P, Escape, Pause, F1, Mouse0 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Vector3 s_mousePosition;
		static readonly HashSet<int> s_down = new HashSet<int>(), s_up = new HashSet<int>();
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static readonly List<Touch> s_touches = new List<Touch>();

		public static Vector3 mousePosition { get { return s_mousePosition; } }
		public static bool GetMouseButtonDown(int button) { return s_down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return s_up.Contains(button); }
		/// <summary>Mouse0 is the left mouse button, as in Unity.</summary>
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key) || (key == KeyCode.Mouse0 && s_down.Contains(0)); }
		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }

		/// <summary>Host: the mouse button goes down at a screen point in the next frame.</summary>
		public static void FeedMouseDown(Vector3 position, int button = 0) { s_mousePosition = position; s_down.Add(button); }
		/// <summary>Host: the mouse button comes up at a screen point in the next frame.</summary>
		public static void FeedMouseUp(Vector3 position, int button = 0) { s_mousePosition = position; s_up.Add(button); }
		/// <summary>Host: a key is pressed in the next frame.</summary>
		public static void FeedKey(KeyCode key) { s_keys.Add(key); }
		/// <summary>Host: a touch in the given phase at a screen point in the next frame; as on a phone, it also presses mouse button 0 (down on Began, up on Ended) and moves the mouse.</summary>
		public static void FeedTouch(TouchPhase phase, Vector3 position)
		{
			s_touches.Add(new Touch { phase = phase, position = new Vector2(position.x, position.y) });
			s_mousePosition = position;
			if (phase == TouchPhase.Began) s_down.Add(0);
			if (phase == TouchPhase.Ended) s_up.Add(0);
		}

		internal static void EndFrame() { s_down.Clear(); s_up.Clear(); s_keys.Clear(); s_touches.Clear(); }
		internal static void Clear() { EndFrame(); s_mousePosition = Vector3.zero; }
	}
}

// Stand-in for Unity's MonoBehaviour: Invoke by name, coroutines, print; the frame loop that calls
// Awake, Start, Update and LateUpdate lives in Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { internal IEnumerator m_routine; internal bool m_done; }
	public class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;
		internal List<Invocation> m_invokes = new List<Invocation>();
		internal List<Routine> m_routines = new List<Routine>();

		internal class Invocation { public string method; public float at, rate; }
		internal class Routine { public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float waitUntil; public int frame; public WWW www; public Coroutine handle; }

		internal override Component CloneComponent()
		{
			MonoBehaviour c = (MonoBehaviour)base.CloneComponent();
			c.m_awoken = c.m_started = false;
			c.m_invokes = new List<Invocation>();
			c.m_routines = new List<Routine>();
			return c;
		}

		public void Invoke(string methodName, float time)
		{
			m_invokes.Add(new Invocation { method = methodName, at = Time.time + time, rate = -1 });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_invokes.Add(new Invocation { method = methodName, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { m_invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return m_invokes.Exists(i => i.method == methodName); }

		/// <summary>
		/// The object's activity is not checked here, unlike Unity, which refuses to start a
		/// coroutine on an inactive object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { handle = new Coroutine { m_routine = routine } };
			r.stack.Push(routine);
			m_routines.Add(r);
			Host.Advance(this, r);
			return r.handle;
		}

		public static void print(object message) { Debug.Log(message); }
	}
}

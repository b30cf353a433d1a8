// Stand-in for Unity's UnityEngine.Object, GameObject and Component: the object model the scripts
// run on. A destroyed object equals null; Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool m_destroyed;
		string m_name = "";
		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.m_destroyed, bn = ReferenceEquals(b, null) || b.m_destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && m_destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Only the name is returned here, unlike Unity, which adds the type in parentheses after
		/// the name.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Clone(original, null);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}

		static Object Clone(Object original, Transform parent)
		{
			if (original is GameObject) return ((GameObject)original).CloneTree(null, true);
			if (original is Component) return ((Component)original).gameObject.CloneTree(null, true).GetComponent(original.GetType());
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			Host.s_destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}
		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			obj.DestroyNow();
		}
		internal virtual void DestroyNow() { m_destroyed = true; }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.m_keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
				if (go.activeInHierarchy) { T c = go.GetComponent(typeof(T)) as T; if (c) return c; }
			return null;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_all = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		internal bool m_keep, m_asset;
		bool m_active = true;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_asset = asset;
			if (!asset) s_all.Add(this);
			m_components.Add(new Transform { m_go = this });
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)m_components[0]; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { return !m_destroyed && !m_asset && m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Neither OnDisable on deactivation nor OnEnable when an already awoken script is
		/// activated again is called here, unlike Unity, which calls them each time.
		/// </summary>
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			if (value && activeInHierarchy) Host.AwakeTree(this);
			if (!value) foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true)) mb.m_routines.Clear();
		}

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.m_go = this;
			m_components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) Host.Awake((MonoBehaviour)c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type t) { return m_components.Where(c => !c.m_destroyed && t.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type t)
		{
			Component[] all = GetComponentsInChildren(t, false);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(t, includeInactive, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		void CollectInChildren(Type t, bool includeInactive, List<Component> list)
		{
			if (m_destroyed || (!includeInactive && !m_active)) return;
			list.AddRange(GetComponents(t));
			foreach (Transform child in transform.m_children.ToArray()) child.gameObject.CollectInChildren(t, includeInactive, list);
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in s_all.ToArray())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
		/// <summary>
		/// An unknown tag gives an empty array here, unlike Unity, which throws when the tag is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return s_all.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in m_components.ToArray())
					if (c is MonoBehaviour && !c.m_destroyed) received |= Host.Call((MonoBehaviour)c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void SendMessageUpwards(string methodName)
		{
			bool received = false;
			for (Transform t = activeInHierarchy ? transform : null; t != null; t = t.parent)
				foreach (Component c in t.gameObject.m_components.ToArray())
					if (c is MonoBehaviour && !c.m_destroyed) received |= Host.Call((MonoBehaviour)c, methodName, null);
			if (!received)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver! (" + name + ")");
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal GameObject CloneTree(Transform parent, bool top)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(parent, map);
			copy.name = name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform)) Remap((Component)o, map);
			if (copy.activeInHierarchy) Host.AwakeTree(copy);
			return copy;
		}
		GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name) { tag = tag, m_active = m_active };
			map[this] = copy;
			map[transform] = copy.transform;
			Transform ct = copy.transform, t = transform;
			ct.m_localPosition = t.m_localPosition; ct.m_localRotation = t.m_localRotation; ct.m_localScale = t.m_localScale;
			if (parent != null) { ct.m_parent = parent; parent.m_children.Add(ct); }
			foreach (Component c in m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component cc = c.CloneComponent();
				cc.m_go = copy;
				copy.m_components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in t.m_children) child.gameObject.CopyTree(ct, map);
			return copy;
		}
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object v = f.GetValue(c) as Object;
					Object nv;
					if (!ReferenceEquals(v, null) && map.TryGetValue(v, out nv)) f.SetValue(c, nv);
				}
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent to the scripts here, unlike Unity, which calls them on
		/// destruction.
		/// </summary>
		internal override void DestroyNow()
		{
			if (m_destroyed) return;
			foreach (Transform child in transform.m_children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in m_components) c.m_destroyed = true;
			m_destroyed = true;
			if (transform.m_parent != null) transform.m_parent.m_children.Remove(transform);
			s_all.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;
		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.transform; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
		public override string name { get { return m_go.name; } set { m_go.name = value; } }

		/// <summary>
		/// Every field, serialized or not, is copied shallowly, so a copy shares lists and arrays
		/// with its original; Unity's Instantiate copies only serialized fields and gives the copy
		/// its own lists and arrays.
		/// </summary>
		internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }
		internal override void DestroyNow()
		{
			// Destroying a Transform removes its whole GameObject here, unlike Unity, which
			// refuses and logs an error.
			if (this is Transform) { m_go.DestroyNow(); return; }
			m_destroyed = true;
			m_go.m_components.Remove(this);
		}

		public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return m_go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }

		public AudioSource audio { get { return m_go.audio; } }
		public Renderer renderer { get { return m_go.renderer; } }
		public Collider collider { get { return m_go.collider; } }
		public Camera camera { get { return m_go.camera; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it calls no OnEnable or OnDisable, unlike Unity's
		/// property, which does.
		/// </summary>
		public bool enabled = true;
	}
}

// Stand-in for the Unity engine (UnityEngine), which runs only inside the editor and its players:
// objects, components and the scene tree, messages sent by name, and a fixed-step frame loop that
// the host (example/) drives through Engine. Only what src/, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_Dead;

		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Dead, bNull = (object)b == null || b.m_Dead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		// Destroyed at the end of the frame.
		public static void Destroy(GameObject obj) => Engine.s_Doomed.Add(obj);

		public static T FindObjectOfType<T>() where T : Object => Engine.Components<T>(false).FirstOrDefault();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Copies the whole hierarchy; references into the original's hierarchy point at the copy's parts.
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone((GameObject)original, null, map);
			copy.name += "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(pair.Key);
						if (value is Object o && map.TryGetValue(o, out Object mine)) value = mine;
						else if (value is Array array) value = array.Clone();
						f.SetValue(pair.Value, value);
					}
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, m_Active = original.m_Active };
			copy.transform.Attach(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.m_Components.Skip(1))
				map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in original.transform.m_Children)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool m_Active = true, m_Prefab;
		internal readonly List<Component> m_Components = new List<Component>();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.s_Roots.Add(this);
			Add(new Transform());
		}

		public Transform transform => (Transform)m_Components[0];
		public bool activeSelf => m_Active;
		// A prefab is a template: it and its children never count as active in the scene.
		public bool activeInHierarchy => m_Active && (transform.parent == null ? !m_Prefab : transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value)
		{
			m_Active = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c)
		{
			c.gameObject = this;
			m_Components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		// This object first, then its children depth first.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Engine.Tree(gameObject, includeInactive).SelectMany(g => g.m_Components.OfType<T>()).ToArray();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started, m_Live;

		public static void print(object message) => Debug.Log(message);

		// Calls the script's method of that name, private ones too; an error is logged, as Unity does.
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { method?.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}
	}

	public sealed class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
			set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
		}

		public Quaternion rotation
		{
			get
			{
				Quaternion local = Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z);
				return m_Parent == null ? local : m_Parent.rotation * local;
			}
			set { localEulerAngles = (m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value).eulerAngles; }
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform parent)
		{
			if (m_Parent == null) Engine.s_Roots.Remove(gameObject); else m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if (parent == null) Engine.s_Roots.Add(gameObject); else parent.m_Children.Add(this);
		}

		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];

		// In local space: along the object's own axes.
		public void Translate(Vector3 translation) => position += rotation * translation;

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = (worldPosition - position).normalized;
			rotation = Quaternion.Euler(-MathF.Asin(d.y) * Quaternion.Degrees, MathF.Atan2(d.x, d.z) * Quaternion.Degrees, 0);
		}
	}

	/// <summary>
	/// The host's side: the scene tree, the levels it registers, and one frame of 0.02 s at a time.
	/// </summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<GameObject> s_Doomed = new List<GameObject>();
		internal static readonly Dictionary<int, (string name, Action build)> s_Levels = new Dictionary<int, (string, Action)>();
		internal static int s_PendingLevel = -1;
		internal static bool s_Click, s_MouseDown;
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		public static void Register(int index, string name, Action build) => s_Levels[index] = (name, build);
		public static void Prefab(GameObject template) => template.m_Prefab = true;
		// The mouse button is down in the next frame.
		public static void Click() => s_Click = true;

		// Every object of the scene, prefabs and inactive ones too.
		public static IEnumerable<GameObject> Objects() => s_Roots.ToList().SelectMany(g => Tree(g, true));

		internal static IEnumerable<GameObject> Tree(GameObject g, bool includeInactive)
		{
			if (!includeInactive && !g.activeInHierarchy) yield break;
			yield return g;
			foreach (Transform child in g.transform.m_Children.ToList())
				foreach (GameObject d in Tree(child.gameObject, includeInactive))
					yield return d;
		}

		internal static IEnumerable<T> Components<T>(bool includeInactive) =>
			s_Roots.ToList().SelectMany(g => Tree(g, includeInactive)).SelectMany(g => g.m_Components.OfType<T>());

		// Sends OnEnable or OnDisable to each script whose active and enabled state has changed.
		internal static void Refresh(GameObject root)
		{
			foreach (MonoBehaviour b in Tree(root, true).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
			{
				bool live = b.enabled && b.gameObject.activeInHierarchy;
				if (live == b.m_Live) continue;
				b.m_Live = live;
				b.Send(live ? "OnEnable" : "OnDisable");
			}
		}

		public static void Load(int index)
		{
			foreach (GameObject g in Objects()) Kill(g);
			s_Roots.Clear();
			s_Doomed.Clear();
			s_Touching.Clear();
			s_PendingLevel = -1;
			s_Levels[index].build();
		}

		static void Kill(GameObject g)
		{
			g.m_Dead = true;
			foreach (Component c in g.m_Components) c.m_Dead = true;
		}

		public static void Frame()
		{
			s_MouseDown = s_Click;
			s_Click = false;
			Time.time += Step;
			foreach (GameObject g in s_Roots.ToList()) Refresh(g);
			List<MonoBehaviour> live = Components<MonoBehaviour>(false).Where(b => b.m_Live).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.m_Started && b.m_Live))
			{
				b.m_Started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in live.Where(b => b.m_Started && b.m_Live)) b.Send("FixedUpdate");
			Triggers();
			foreach (MonoBehaviour b in live.Where(b => b.m_Started && b.m_Live)) b.Send("Update");
			foreach (GameObject g in s_Doomed.Distinct().ToList())
			{
				foreach (GameObject d in Tree(g, true)) Kill(d);
				if ((object)g.transform.m_Parent == null) s_Roots.Remove(g); else g.transform.m_Parent.m_Children.Remove(g.transform);
			}
			s_Doomed.Clear();
			if (s_PendingLevel >= 0) Load(s_PendingLevel);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)MathF.Round(seconds / Step); i > 0; i--) Frame();
		}

		// OnTriggerEnter on both objects when two enabled colliders start to overlap.
		static void Triggers()
		{
			List<SphereCollider> colliders = Components<SphereCollider>(false).Where(c => c.enabled).ToList();
			var touching = new HashSet<(Collider, Collider)>();
			foreach (SphereCollider a in colliders)
				foreach (SphereCollider b in colliders)
					if (a != b && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
					{
						touching.Add((a, b));
						if (!s_Touching.Contains((a, b)))
							foreach (MonoBehaviour script in a.gameObject.GetComponents<MonoBehaviour>().Where(s => s.m_Live))
								script.Send("OnTriggerEnter", b);
					}
			s_Touching = touching;
		}
	}
}

// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, ScriptableObject), with Unity's rule that a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		static int s_nextId;
		internal bool m_destroyed;
		internal string m_name = "";
		readonly int m_id = ++s_nextId;
		public HideFlags hideFlags;

		public string name
		{
			get { Component c = this as Component; return (object)c != null && (object)c.m_gameObject != null ? c.m_gameObject.m_name : m_name; }
			set { Component c = this as Component; if ((object)c != null && (object)c.m_gameObject != null) c.m_gameObject.m_name = value; else m_name = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other)
		{
			if (other == null)
				return m_destroyed;
			return other is Object && this == (Object)other;
		}
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, (GameObject go) => { go.transform.position = position; go.transform.rotation = rotation; });
		}
		public static void Destroy(Object obj) { Player.DestroyLater(obj, 0f); }
		public static void Destroy(Object obj, float t) { Player.DestroyLater(obj, t); }
		public static void DestroyObject(Object obj) { Player.DestroyLater(obj, 0f); }
		public static void DestroyImmediate(Object obj) { Player.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			// Here a child is kept by marking its root, whereas Unity applies DontDestroyOnLoad
			// only to root objects and warns when given a child.
			if (go != null)
				go.transform.root.gameObject.m_keep = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Player.FindObjects(type, false))
				return o;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_placeholder;	// made by scene setup or loaded as a prefab: missing children and components appear on demand
		internal bool m_asset;			// a prefab asset: not in the scene, its behaviours never run
		internal bool m_keep;			// DontDestroyOnLoad
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false) { }
		public GameObject(string name, params Type[] components) : this(name, false, false)
		{
			foreach (Type t in components)
				AddComponent(t);
		}
		internal GameObject(string name, bool placeholder, bool asset)
		{
			m_name = name;
			m_placeholder = placeholder;
			m_asset = asset;
			// Every object here gets a RectTransform as its transform, unlike Unity, where only UI
			// objects have one and others have a plain Transform.
			m_transform = new RectTransform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!asset)
				Player.AddObject(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_asset || m_destroyed)
					return false;
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf)
						return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (m_activeSelf == value || m_destroyed)
				return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			Player.ActiveChanged(this, was);
		}
		/// <summary>
		/// A plain string comparison here, whereas Unity reports an error for a tag that is not
		/// defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform))
				return m_transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
					if (t != null && !t.IsAbstract && GetComponentNoAdd(t) == null)
						AddComponent(t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (m_placeholder)
				Player.Link(c);
			Player.ComponentAdded(c);
			return c;
		}

		internal Component GetComponentNoAdd(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}
		public Component GetComponent(Type type)
		{
			Component c = GetComponentNoAdd(type);
			// Unity's GetComponent returns null when no such component exists, but under a
			// placeholder this stub adds one instead.
			if (c == null && m_placeholder && !m_destroyed && typeof(Component).IsAssignableFrom(type))
			{
				Type made = Player.PlaceholderType(type, m_name);
				if (Player.CanAdd(made) && !OtherKind(made))
					c = AddComponent(made);
			}
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		// the object is already another kind of the same root script (a monster, asked for its character script: both
		// derive straight from one script that derives from MonoBehaviour): the placeholder makes no second kind, so
		// the call finds none, as on a real object
		bool OtherKind(Type made)
		{
			Type b = made.BaseType;
			return b != null && b.Assembly != typeof(Player).Assembly && b.BaseType == typeof(MonoBehaviour) && GetComponentNoAdd(b) != null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (c is T && !c.m_destroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}
		public Component GetComponentInChildren(Type type)
		{
			Component found = FindInChildren(type, false);
			if (found == null && m_placeholder && !m_destroyed && typeof(Component).IsAssignableFrom(type))
				found = GetComponent(type);
			return found;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		internal Component FindInChildren(Type type, bool includeInactive)
		{
			foreach (Component c in Player.Collect(this, type, includeInactive))
				return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (Component c in Player.Collect(this, typeof(T), includeInactive))
				list.Add((T)(object)c);
			return list.ToArray();
		}
		internal T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				Component c = t.m_gameObject.GetComponentNoAdd(typeof(T));
				if (c != null)
					return (T)(object)c;
			}
			return default(T);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Player.Send(this, methodName, value, value != null) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) { return Player.FindGameObject(name); }
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Player.AllObjects())
				if (go.tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			// The mesh is empty here, unlike Unity, which gives a primitive its built-in shape.
			go.AddComponent<MeshFilter>().mesh = new Mesh();
			go.AddComponent<MeshRenderer>();
			// Cube, Cylinder, Plane and Quad all get a BoxCollider here, whereas Unity gives a
			// Cylinder a CapsuleCollider and a Plane or Quad a MeshCollider.
			if (type == PrimitiveType.Sphere)
				go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule)
				go.AddComponent<CapsuleCollider>();
			else
				go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.m_transform; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		internal Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);
		}
		internal Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		internal Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public void Rotate(Vector3 eulerAngles) { m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1E-10f)
				rotation = Quaternion.LookRotation(d);
		}

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent)
				return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = m_gameObject.activeInHierarchy;
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null)
				p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_localScale = new Vector3(ps.x != 0f ? scale.x / ps.x : 0f, ps.y != 0f ? scale.y / ps.y : 0f, ps.z != 0f ? scale.z / ps.z : 0f);
			}
			Player.ActiveChanged(m_gameObject, was);
		}
		/// <summary>
		/// For an object with no parent the index is 0 here and SetSiblingIndex does nothing,
		/// whereas Unity orders root objects within the scene.
		/// </summary>
		public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.m_children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (m_parent == null)
				return;
			m_parent.m_children.Remove(this);
			m_parent.m_children.Insert(Mathf.Clamp(index, 0, m_parent.m_children.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		// Finds a child by name or path ("A/B"); under a placeholder, a missing child is made blank.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.m_gameObject.m_name == part && !c.m_destroyed)
					{
						next = c;
						break;
					}
				if (next == null)
				{
					if (!t.m_gameObject.m_placeholder || t.m_destroyed)
						return null;
					next = Player.MakeChild(t, part).m_transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				Player.EnabledChanged(this);
			}
		}
		internal bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started, m_onEnabled;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Player.Message(GetType(), methodName, false);
			if (m == null)
				throw new MissingMethodException(GetType().Name, methodName);
			return Player.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Player.StopCoroutines(this, c => c.m_routine == routine); }
		public void StopCoroutine(Coroutine routine) { Player.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Player.StopCoroutines(this, c => c.m_methodName == methodName); }
		public void StopAllCoroutines() { Player.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Player.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.m_name = "";
			Player.Send(so, "Awake", null, false);
			Player.Send(so, "OnEnable", null, false);
			return so;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal object m_wait;			// what the routine waits on (null: the next frame)
		internal float m_resumeAt;
		internal bool m_done;
		internal int m_frame;			// the frame of the last resume
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		public bool isDone { get { return m_done; } }
		/// <summary>
		/// Only 0 or 1 here, unlike Unity, which reports fractions while the operation runs.
		/// </summary>
		public float progress { get { return m_done ? 1f : 0f; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
		public AddComponentMenu(string menuName, int order) { }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
}

namespace UnityEngine
{
	// Stand-in for the Unity engine: the UI's rectangle transform, with Unity's anchor math.
	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100f, 100f), pivot = new Vector2(0.5f, 0.5f);

		Rect ParentRect { get { RectTransform p = m_parent as RectTransform; return p != null ? p.rect : new Rect(0f, 0f, Screen.width, Screen.height); } }
		Vector2 AnchorReference
		{
			get
			{
				Rect pr = ParentRect;
				return new Vector2(pr.x + pr.width * Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), pr.y + pr.height * Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
			}
		}
		public Rect rect
		{
			get
			{
				Rect pr = m_parent is RectTransform ? ((RectTransform)m_parent).rect : new Rect(0f, 0f, 0f, 0f);
				float w = sizeDelta.x + pr.width * (anchorMax.x - anchorMin.x), h = sizeDelta.y + pr.height * (anchorMax.y - anchorMin.y);
				return new Rect(-pivot.x * w, -pivot.y * h, w, h);
			}
		}
		public Vector2 anchoredPosition
		{
			get { Vector2 a = AnchorReference; return new Vector2(m_localPosition.x - a.x, m_localPosition.y - a.y); }
			set { Vector2 a = AnchorReference; m_localPosition = new Vector3(a.x + value.x, a.y + value.y, m_localPosition.z); }
		}
		public Vector3 anchoredPosition3D
		{
			get { Vector2 p = anchoredPosition; return new Vector3(p.x, p.y, m_localPosition.z); }
			set { anchoredPosition = new Vector2(value.x, value.y); m_localPosition.z = value.z; }
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y); }
			set
			{
				Vector2 d = value - offsetMin;
				sizeDelta -= d;
				anchoredPosition += new Vector2(d.x * (1f - pivot.x), d.y * (1f - pivot.y));
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + new Vector2(sizeDelta.x * (1f - pivot.x), sizeDelta.y * (1f - pivot.y)); }
			set
			{
				Vector2 d = value - offsetMax;
				sizeDelta += d;
				anchoredPosition += new Vector2(d.x * pivot.x, d.y * pivot.y);
			}
		}
	}
}

// Stand-in for the Unity engine: the player itself. The start program and tests drive it through the
// static class Player (settings, scenes, frames, input); the engine's Time, Application, Screen, Input,
// Debug and settings classes read their state from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		// ---- settings (set by the start program or a test) ----
		/// <summary>The data/ folder: Resources.Load reads DataRoot/Resources.</summary>
		public static string DataRoot = "data";
		/// <summary>Where PlayerPrefs and the bundle cache live.</summary>
		public static string PlayerFolder = Path.Combine(Path.GetTempPath(), "dortatia-player");
		/// <summary>Host or host:port patterns ("*.example", "udw.example:10030") -> "127.0.0.1:PORT", used by WWW.</summary>
		public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		/// <summary>Game time of one frame in Step() and Run().</summary>
		public static float FrameTime = 1f / 30f;
		/// <summary>Where the engine's own log lines (exceptions in scripts, missing scenes) go.</summary>
		public static TextWriter Log = Console.Error;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		// ---- state ----
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly List<string> s_sceneOrder = new List<string>();
		static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_messages = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static readonly List<WWW> s_requests = new List<WWW>();
		static string s_pendingScene;
		static bool s_building;
		static AsyncOperation s_pendingOp;
		static float s_fixedAccumulator;
		internal static int s_frame;
		internal static float s_time, s_unscaledTime, s_deltaTime, s_unscaledDeltaTime, s_levelLoadTime;
		internal static string s_levelName = "";
		internal static int s_level;
		internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time, rate;
		}

		// ---- scenes ----
		/// <summary>Registers the builder of a scene's root objects; Application.LoadLevel calls it after clearing the objects not kept.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!s_scenes.ContainsKey(name))
				s_sceneOrder.Add(name);
			s_scenes[name] = build;
		}
		/// <summary>Loads a scene at once (the first one, before the loop runs).</summary>
		public static void LoadFirstScene(string name) { LoadScene(name); }
		public static string SceneName { get { return s_levelName; } }

		internal static AsyncOperation RequestScene(string name)
		{
			s_pendingScene = name;
			s_pendingOp = new AsyncOperation();
			return s_pendingOp;
		}

		static void LoadScene(string name)
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.m_transform.m_parent == null && !go.m_keep && !go.m_destroyed)
					DestroyNow(go);
			s_levelName = name;
			s_level = Math.Max(0, s_sceneOrder.IndexOf(name));
			s_levelLoadTime = s_time;
			Action build;
			if (s_scenes.TryGetValue(name, out build))
			{
				// as in a loaded scene, every object exists before the first Awake runs
				s_building = true;
				try
				{
					build();
				}
				catch (Exception e)
				{
					LogException(e);
				}
				finally
				{
					s_building = false;
				}
				foreach (GameObject go in s_objects.ToArray())
					if (go.m_transform.m_parent == null && !go.m_destroyed)
						ActiveChanged(go, false);
			}
			else
				Log.WriteLine("[Unity] scene '" + name + "' is not registered: it is empty");
			foreach (GameObject go in s_objects.ToArray())
				if (go.m_keep && go.m_transform.m_parent == null)
					foreach (Transform t in Walk(go.m_transform, false))
						Send(t.m_gameObject, "OnLevelWasLoaded", s_level, true);
		}

		/// <summary>Makes a root object of the current scene; it is a placeholder (its missing children and components appear when asked for).</summary>
		public static GameObject SceneObject(string name) { return new GameObject(name, true, false); }
		/// <summary>Makes a placeholder root object of the current scene with the component T (inside a scene's builder, Awake runs once the whole scene is made).</summary>
		public static T SceneObject<T>(string name) where T : Component { return SceneObject(name).AddComponent<T>(); }
		/// <summary>
		/// Registers the shape of a prefab whose content the code counts on (e.g. how many toggles a group holds):
		/// when a prefab of that name (its path without extension, or its file name) is first made as a placeholder,
		/// shape gets it to add children and components. Components added there run no Awake (the prefab is an asset).
		/// </summary>
		/// <summary>A placeholder animator controller whose states play blank clips of these names (for a prefab shape's Animator).</summary>
		public static RuntimeAnimatorController AnimatorController(params string[] clips)
		{
			return new RuntimeAnimatorController { m_clips = Array.ConvertAll(clips, clip => new AnimationClip { m_name = clip }) };
		}
		public static void RegisterPrefab(string name, Action<GameObject> shape) { s_prefabShapes[Assets.Key(name)] = shape; }
		/// <summary>A persistent (editor-made) listener of a prefab shape's event: target's public method of that name, which
		/// takes the event's argument or none; Instantiate copies it to the clone, bound to the clone's target.</summary>
		public static void AddPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, Object target, string method) { unityEvent.m_persistent.Add(new KeyValuePair<Object, string>(target, method)); }
		public static void AddPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, Object target, string method, object argument) { unityEvent.m_persistentArgs[unityEvent.m_persistent.Count] = argument; AddPersistentListener(unityEvent, target, method); }
		static readonly Dictionary<string, Action<GameObject>> s_prefabShapes = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);
		internal static void ShapePrefab(string key, GameObject prefab)
		{
			Action<GameObject> shape;
			if (s_prefabShapes.TryGetValue(key, out shape) || s_prefabShapes.TryGetValue(Assets.Leaf(key), out shape))
				shape(prefab);
		}

		/// <summary>The root objects of the scene, in creation order (active or not).</summary>
		public static GameObject[] Roots
		{
			get { return s_objects.FindAll(go => go.m_transform.m_parent == null && !go.m_destroyed).ToArray(); }
		}
		/// <summary>Path of an object from its root, "Root/Child/Leaf".</summary>
		public static string PathOf(GameObject go)
		{
			string path = go.m_name;
			for (Transform t = go.m_transform.m_parent; t != null; t = t.m_parent)
				path = t.m_gameObject.m_name + "/" + path;
			return path;
		}
		/// <summary>Finds an object by its path from the root (active or not); makes nothing. A name below the root that ends in
		/// [N] is the Nth child of that name (from 1), else the first.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject root in Roots)
			{
				if (root.m_name != parts[0])
					continue;
				Transform t = root.m_transform;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					string name = parts[i];
					int open = name.LastIndexOf('['), n;
					if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out n))
						name = name.Substring(0, open);
					else
						n = 1;
					List<Transform> named = t.m_children.FindAll(c => c.m_gameObject.m_name == name && !c.m_destroyed);
					t = n >= 1 && n <= named.Count ? named[n - 1] : null;
				}
				if (t != null)
					return t.m_gameObject;
			}
			return null;
		}

		// ---- the loop ----
		public static int Frame { get { return s_frame; } }
		public static void Step() { Step(FrameTime); }
		/// <summary>One frame of dt seconds of game time.</summary>
		public static void Step(float dt)
		{
			s_frame++;
			s_unscaledDeltaTime = dt;
			s_deltaTime = dt * Time.timeScale;
			s_unscaledTime += dt;
			s_time += s_deltaTime;
			WaitForRequests();
			Device.Deliver();
			RunStarts();
			s_fixedAccumulator += s_deltaTime;
			while (s_fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				s_fixedAccumulator -= Time.fixedDeltaTime;
				CallAll("FixedUpdate");
			}
			Contacts.Simulate();
			CallAll("Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (NavMeshAgent agent in FindObjects(typeof(NavMeshAgent), false))
				if (agent.enabled)
					agent.Advance(s_deltaTime);
			CallAll("LateUpdate");
			RunCoroutines(true);
			RunDestroys();
			if (s_pendingScene != null)
			{
				string name = s_pendingScene;
				AsyncOperation op = s_pendingOp;
				s_pendingScene = null;
				s_pendingOp = null;
				LoadScene(name);
				op.m_done = true;
			}
			s_keysDown.Clear();
		}
		/// <summary>Runs frames of FrameTime for the given game time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds && !QuitRequested; t += FrameTime)
				Step(FrameTime);
		}
		/// <summary>Runs frames until the condition holds or maxSeconds of game time pass; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			for (float t = 0f; t < maxSeconds && !QuitRequested; t += FrameTime)
			{
				if (condition())
					return true;
				Step(FrameTime);
			}
			return condition();
		}
		/// <summary>Ends the game as the player does: OnApplicationQuit to every behaviour.</summary>
		public static void Quit()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed)
					foreach (Component c in go.m_components.ToArray())
						if (c is MonoBehaviour)
							Call((MonoBehaviour)c, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		// network answers arrive within the frame that waits on them, so runs are repeatable
		static void WaitForRequests()
		{
			WWW[] pending;
			lock (s_requests)
				pending = s_requests.ToArray();
			foreach (WWW w in pending)
				w.Wait();
		}

		static void RunStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.m_started && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy)
					{
						mb.m_started = true;
						again = true;
						Call(mb, "Start", null, false);
					}
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is MonoBehaviour && !c.m_destroyed)
							list.Add((MonoBehaviour)c);
			return list;
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_enabled && mb.m_started && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
					Call(mb, message, null, false);
		}

		// ---- lifecycle ----
		internal static void AddObject(GameObject go) { s_objects.Add(go); }
		internal static IEnumerable<GameObject> AllObjects() { return s_objects.ToArray(); }

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !s_building && !c.m_gameObject.m_asset && c.m_gameObject.activeInHierarchy)
				Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake", null, false);
			}
			if (mb.m_enabled && !mb.m_onEnabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
			{
				mb.m_onEnabled = true;
				Call(mb, "OnEnable", null, false);
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (mb.m_onEnabled)
			{
				mb.m_onEnabled = false;
				Call(mb, "OnDisable", null, false);
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.m_asset || go.m_destroyed || s_building)
				return;
			bool now = go.activeInHierarchy;
			if (was == now)
				return;
			foreach (Transform t in Walk(go.m_transform, true))
			{
				if (now && !t.m_gameObject.activeInHierarchy)
					continue;
				foreach (Component c in t.m_gameObject.m_components.ToArray())
				{
					// a particle system plays on awake (Unity's default): it starts when its object turns active
					ParticleSystem ps = c as ParticleSystem;
					if (ps != null && now)
						ps.Play(false);
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed)
						continue;
					if (now)
						Wake(mb);
					else
					{
						Sleep(mb);
						StopCoroutines(mb, r => true);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_destroyed || !mb.m_gameObject.activeInHierarchy)
				return;
			if (mb.m_enabled)
				Wake(mb);
			else
				Sleep(mb);
		}

		internal static GameObject MakeChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, true, parent.m_gameObject.m_asset);
			go.layer = parent.m_gameObject.layer;
			go.m_transform.SetParent(parent, false);
			return go;
		}

		// the component a placeholder gets for a requested type: the type itself, or its subclass named as the
		// object is (the game names each prefab after its script: "UI_Popup_Waiting" carries UIPopup_Waiting)
		internal static Type PlaceholderType(Type type, string objectName)
		{
			if (type.IsSealed || type.Assembly == typeof(Player).Assembly)
				return type;
			string key = Simple(objectName);
			Type found;
			if (!s_named.TryGetValue((type, key), out found))
			{
				foreach (Type t in type.Assembly.GetTypes())
					if (!t.IsAbstract && type.IsAssignableFrom(t) && Simple(t.Name) == key)
						found = t;
				s_named[(type, key)] = found;
			}
			return found ?? type;
		}
		static readonly Dictionary<(Type, string), Type> s_named = new Dictionary<(Type, string), Type>();
		static string Simple(string name) { return name.Replace("(Clone)", "").Replace("_", "").Replace(" ", "").ToLowerInvariant(); }

		// the editor's settings that a placeholder lacks: a serialized reference to a component type that its
		// object carries points at that component (e.g. a script's AudioSource beside its RequireComponent), and
		// serialized art (a sprite, or an array of them) is blank art; a serialized list or array is empty, as
		// Unity's serializer never leaves one null
		internal static void Link(Component c)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Player).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null)
						continue;
					Type type = f.FieldType;
					if (typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type))
					{
						Component own = c.m_gameObject.GetComponentNoAdd(type);
						if (own != null && own != c)
							f.SetValue(c, own);
					}
					else if (type.IsArray && type.GetArrayRank() == 1 && Assets.Blank(type.GetElementType(), f.Name) != null)
					{
						Array blank = Array.CreateInstance(type.GetElementType(), 1);
						blank.SetValue(Assets.Blank(type.GetElementType(), f.Name), 0);
						f.SetValue(c, blank);
					}
					else if (type.IsArray && type.GetArrayRank() == 1)
						f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
					else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(c, Activator.CreateInstance(type));
					else
					{
						Object art = Assets.Blank(type, f.Name);
						if (art != null)
							f.SetValue(c, art);
					}
				}
		}

		internal static bool CanAdd(Type type)
		{
			return !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters && typeof(Component).IsAssignableFrom(type)
				&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type != typeof(UnityEngine.UI.Selectable);
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			if (obj == null)
				return;
			s_destroys.Add(new KeyValuePair<Object, float>(obj, s_time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in s_destroys.ToArray())
				if (d.Value <= s_time)
				{
					s_destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<Transform> tree = new List<Transform>(Walk(go.m_transform, true));
				foreach (Transform t in tree)
					foreach (Component c in t.m_gameObject.m_components.ToArray())
						if (c is MonoBehaviour)
							Sleep((MonoBehaviour)c);
				foreach (Transform t in tree)
					foreach (Component c in t.m_gameObject.m_components.ToArray())
						EndComponent(c);
				if (go.m_transform.m_parent != null)
					go.m_transform.m_parent.m_children.Remove(go.m_transform);
				foreach (Transform t in tree)
				{
					t.m_gameObject.m_destroyed = true;
					s_objects.Remove(t.m_gameObject);
				}
			}
			else if (comp != null)
			{
				if (comp is Transform)
					return;
				if (comp is MonoBehaviour)
					Sleep((MonoBehaviour)comp);
				EndComponent(comp);
				comp.m_gameObject.m_components.Remove(comp);
			}
			else
			{
				if (obj is ScriptableObject)
					Send(obj, "OnDestroy", null, false);
				obj.m_destroyed = true;
			}
		}

		static void EndComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, r => true);
				CancelInvoke(mb, null);
				if (mb.m_awoken)
					Call(mb, "OnDestroy", null, false);
			}
			c.m_destroyed = true;
		}

		// ---- finding ----
		internal static IEnumerable<Transform> Walk(Transform root, bool includeInactive)
		{
			if (!includeInactive && !root.m_gameObject.activeInHierarchy)
				yield break;
			yield return root;
			foreach (Transform c in root.m_children.ToArray())
				foreach (Transform t in Walk(c, includeInactive))
					yield return t;
		}

		internal static IEnumerable<Component> Collect(GameObject go, Type type, bool includeInactive)
		{
			foreach (Transform t in Walk(go.m_transform, includeInactive || go.m_asset))
				foreach (Component c in t.m_gameObject.m_components.ToArray())
					if (type.IsInstanceOfType(c) && !c.m_destroyed)
						yield return c;
		}

		internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.m_destroyed || (!includeInactive && !go.activeInHierarchy))
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				else
					foreach (Component c in go.m_components.ToArray())
						if (type.IsInstanceOfType(c) && !c.m_destroyed)
							yield return c;
			}
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				GameObject go = Find(name);
				return go != null && go.activeInHierarchy ? go : null;
			}
			foreach (GameObject go in s_objects)
				if (go.m_name == name && !go.m_destroyed && go.activeInHierarchy)
					return go;
			return null;
		}

		internal static int Layer(string name)
		{
			int layer;
			if (!s_layers.TryGetValue(name, out layer))
				s_layers[name] = layer = 8 + s_layers.Count;
			return layer;
		}

		// ---- messages ----
		internal static MethodInfo Message(Type type, string name, bool withArg)
		{
			(Type, string, bool) key = (type, name, withArg);
			MethodInfo found;
			if (s_messages.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && !m.ContainsGenericParameters && (n == 0 || (n == 1 && withArg)))
					{
						found = m;
						if (n == (withArg ? 1 : 0))
							break;
					}
				}
			s_messages[key] = found;
			return found;
		}

		// calls a message on one object; an exception in the game's code is logged, as the player does
		internal static bool Call(object target, string name, object arg, bool withArg)
		{
			MethodInfo m = Message(target.GetType(), name, withArg);
			if (m == null)
				return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator && target is MonoBehaviour)
					StartCoroutine((MonoBehaviour)target, (IEnumerator)result, name);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		internal static bool Send(object target, string name, object arg, bool withArg)
		{
			GameObject go = target as GameObject;
			if (go == null)
				return Call(target, name, arg, withArg);
			if (go.m_destroyed || !go.activeInHierarchy)
				return false;
			bool any = false;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed)
					any |= Call(c, name, arg, withArg);
			return any;
		}

		internal static void LogException(Exception e) { Log.WriteLine("[Unity] " + e); }

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			Coroutine co = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
			if (owner.m_destroyed || !owner.m_gameObject.activeInHierarchy)
			{
				Log.WriteLine("[Unity] Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.m_done = true;
				return co;
			}
			owner.m_coroutines.Add(co);
			s_coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in owner.m_coroutines.ToArray())
				if (match(co))
					Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.m_done = true;
			co.m_owner.m_coroutines.Remove(co);
			s_coroutines.Remove(co);
		}

		// as in Unity, a routine that waits on a nested one goes on at once when that one ends (in the same frame)
		static void Resume(Coroutine co)
		{
			object y;
			do
			{
				co.m_frame = s_frame;
				co.m_wait = null;
				bool more;
				try
				{
					more = co.m_routine.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
					more = false;
				}
				if (!more || co.m_done)
				{
					bool stopped = co.m_done;
					Finish(co);
					if (!stopped)
						foreach (Coroutine waiting in s_coroutines.ToArray())
							if (waiting.m_wait == co && !waiting.m_done && !waiting.m_owner.m_destroyed)
								Resume(waiting);
					return;
				}
				y = co.m_routine.Current;
				if (y is IEnumerator)
					y = StartCoroutine(co.m_owner, (IEnumerator)y, null);
			}
			while (y is Coroutine && ((Coroutine)y).m_done && !co.m_done);
			if (y is WaitForSeconds)
				co.m_resumeAt = s_time + ((WaitForSeconds)y).m_Seconds;
			co.m_wait = y;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_wait;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || co.m_frame == s_frame)
				return false;
			if (w is WaitForSeconds)
				return s_time >= co.m_resumeAt;
			if (w is Coroutine)
				return ((Coroutine)w).m_done;
			if (w is WWW)
				return ((WWW)w).isDone;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (!co.m_done && !co.m_owner.m_destroyed && Ready(co, endOfFrame))
					Resume(co);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			s_invokes.Add(new Invocation { owner = owner, method = method, time = s_time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		static void RunInvokes()
		{
			foreach (Invocation i in s_invokes.ToArray())
			{
				if (i.owner.m_destroyed)
				{
					s_invokes.Remove(i);
					continue;
				}
				if (i.time > s_time || !s_invokes.Contains(i))
					continue;
				if (i.rate > 0f)
					i.time += i.rate;
				else
					s_invokes.Remove(i);
				Call(i.owner, i.method, null, false);
			}
		}

		// ---- input, as a person at the device gives it ----
		/// <summary>Presses a key for the next frame (Input.GetKeyDown answers true in it).</summary>
		public static void PressKey(KeyCode key) { s_keysDown.Add(key); }
		/// <summary>Clicks a UI object: pointer down, up and click to its Selectable and EventTrigger, as a tap does.</summary>
		public static void Click(GameObject go)
		{
			try
			{
				UnityEngine.EventSystems.EventSystem.Tap(go);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}
		/// <summary>Types text into an InputField and ends the edit.</summary>
		public static void Type(GameObject go, string text)
		{
			UnityEngine.UI.InputField field = go.GetComponent<UnityEngine.UI.InputField>();
			try
			{
				field.text = text;
				field.onEndEdit.Invoke(field.text);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}
	}

	public static class Time
	{
		public static float time { get { return Player.s_time; } }
		public static float deltaTime { get { return Player.s_deltaTime; } }
		public static float unscaledDeltaTime { get { return Player.s_unscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return Player.s_unscaledTime; } }
		public static float timeSinceLevelLoad { get { return Player.s_time - Player.s_levelLoadTime; } }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Debug
	{
		public static bool developerConsoleVisible;
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Player.Log.WriteLine(message); }
		public static void LogError(object message) { Player.Log.WriteLine("[Error] " + message); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get { return Player.s_levelName; } }
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static string streamingAssetsPath { get { return Path.Combine(Player.DataRoot, "StreamingAssets"); } }
		public static void LoadLevel(string name) { Player.RequestScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Player.RequestScene(name); }
		/// <summary>There is no browser on the stand-in device: the address is logged.</summary>
		public static void OpenURL(string url) { Player.Log.WriteLine("[Unity] OpenURL " + url); }
		public static void Quit() { Player.Quit(); }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		internal static int width = 1280, height = 720;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public int fingerId;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool GetKeyDown(KeyCode key) { return Player.s_keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceVendor { get { return "Stand-in"; } }
		public static string graphicsDeviceVersion { get { return "Stand-in 1.0"; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int graphicsPixelFillrate { get { return 1000; } }
		public static int maxTextureSize { get { return 4096; } }
		public static int systemMemorySize { get { return 2048; } }
	}

	public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }

	public static class QualitySettings
	{
		public static BlendWeights blendWeights = BlendWeights.FourBones;
		public static int vSyncCount;
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken;
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class Handheld
	{
		/// <summary>The stand-in device plays no movie: it ends at once.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
		public static void Vibrate() { }
	}
}

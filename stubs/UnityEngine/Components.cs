// Stand-in for the Unity engine: animation, particles, audio, camera, rendering and physics components as
// plain state holders that keep what the code sets (a clip plays for its length in game time; a NavMeshAgent
// moves to its destination at its speed; raycasts answer from the colliders' positions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		internal Animation m_owner;
		internal float m_startTime;
		internal bool m_playing;
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		internal float speed = 1f;
		public float weight = 1f;
		public bool enabled
		{
			get { return m_playing; }
			set { if (value && !m_playing) m_startTime = Time.time; m_playing = value; }
		}
		public float length { get { return clip != null ? clip.length : 0f; } }
		internal float time
		{
			get { return m_playing ? (Time.time - m_startTime) * speed : 0f; }
			set { m_startTime = Time.time - (speed != 0f ? value / speed : 0f); }
		}
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}
		internal bool playing
		{
			get
			{
				WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : m_owner.wrapMode;
				return m_playing && (mode == WrapMode.Loop || time < length);
			}
		}
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		AnimationClip m_clip;
		public bool playAutomatically = true;
		internal WrapMode wrapMode;
		public AnimationClip clip
		{
			// When no clip has been set, the getter makes and keeps a blank clip named after the
			// game object, where Unity gives null.
			get { return m_clip ?? (m_clip = new AnimationClip { m_name = m_gameObject != null ? m_gameObject.m_name : "" }); }
			set { m_clip = value; }
		}
		// a state that is not known is a blank clip of that name (the art is not written)
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// A name that is not known makes and keeps a new state, where Unity's indexer
				// gives null. A misspelt name therefore never fails here.
				if (!m_states.TryGetValue(name, out s))
				{
					AnimationClip c = m_clip != null && m_clip.m_name == name ? m_clip : new AnimationClip { m_name = name };
					m_states[name] = s = new AnimationState { m_owner = this, name = name, clip = c, wrapMode = c.wrapMode };
				}
				return s;
			}
		}
		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_states.Values)
					if (s.playing)
						return true;
				return false;
			}
		}
		public bool Play() { return Play(clip.m_name); }
		/// <summary>
		/// Always returns true, even for a name no clip has. Unity returns false when nothing can
		/// be played.
		/// </summary>
		public bool Play(string animation)
		{
			foreach (AnimationState s in m_states.Values)
				s.m_playing = false;
			AnimationState st = this[animation];
			st.m_playing = true;
			st.m_startTime = Time.time;
			return true;
		}
		public void Stop()
		{
			foreach (AnimationState s in m_states.Values)
				s.m_playing = false;
		}
		public void Stop(string name)
		{
			if (m_states.ContainsKey(name))
				m_states[name].m_playing = false;
		}
	}

	public sealed class AnimationClip : Object
	{
		// a blank clip (art not written) lasts one second of game time
		public float length = 1f;
		internal WrapMode wrapMode;
	}

	public class RuntimeAnimatorController : Object
	{
		internal AnimationClip[] m_clips = new AnimationClip[0];
		// the controller's clips (a placeholder controller holds blank clips of the names it is made with: Player.AnimatorController)
		public virtual AnimationClip[] animationClips { get { return m_clips; } }
	}

	public sealed class AnimationClipPair
	{
		public AnimationClip originalClip;
		internal AnimationClip overrideClip;
	}

	public sealed class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_overrides = new Dictionary<string, AnimationClip>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public AnimationClipPair[] clips
		{
			get
			{
				// a pair for each clip of the wrapped controller, with its override (null when none)
				List<AnimationClipPair> list = new List<AnimationClipPair>();
				if (runtimeAnimatorController != null)
					foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
						list.Add(new AnimationClipPair { originalClip = clip, overrideClip = this[clip.name] });
				return list.ToArray();
			}
			set
			{
				foreach (AnimationClipPair p in value)
					if (p.originalClip != null)
						m_overrides[p.originalClip.name] = p.overrideClip;
			}
		}
		public AnimationClip this[string name]
		{
			get { AnimationClip c; return m_overrides.TryGetValue(name, out c) ? c : null; }
			set { m_overrides[name] = value; }
		}
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public struct AnimatorTransitionInfo
	{
		public int nameHash;
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
		readonly Dictionary<int, float> m_layerWeights = new Dictionary<int, float>();
		int m_state;
		public bool applyRootMotion;
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		// a stable hash (FNV-1a), the same in every run
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name)
					h = (h ^ c) * 16777619;
				return (int)h;
			}
		}
		T Get<T>(int id) { object v; return m_params.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
		public void SetBool(string name, bool value) { m_params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_params[id] = value; }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public bool GetBool(int id) { return Get<bool>(id); }
		public void SetFloat(string name, float value) { m_params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { m_params[id] = value; }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public float GetFloat(int id) { return Get<float>(id); }
		public void SetInteger(int id, int value) { m_params[id] = value; }
		public int GetInteger(int id) { return Get<int>(id); }
		public void SetLayerWeight(int layerIndex, float weight) { m_layerWeights[layerIndex] = weight; }
		/// <summary>
		/// The state changes at once and transitionDuration is ignored. Unity blends over that time
		/// and reports the blend through GetAnimatorTransitionInfo; here that call always gives a
		/// zero hash.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { m_state = StringToHash(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = m_state }; }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
	}

	public sealed class ParticleSystem : Component
	{
		bool m_playing;
		float m_startTime;
		// a blank effect (art not written) plays once for one second of game time
		public float duration = 1f;
		internal bool loop;
		public float startRotation;
		public bool isPlaying { get { return m_playing && (loop || Time.time - m_startTime < duration); } }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.m_playing = true;
				ps.m_startTime = Time.time;
			}
		}
		public void Stop()
		{
			foreach (ParticleSystem ps in Systems(true))
				ps.m_playing = false;
		}
		/// <summary>
		/// Empty in this stub; Unity removes the particles that are alive.
		/// </summary>
		public void Clear() { }
		ParticleSystem[] Systems(bool withChildren) { return withChildren ? m_gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
	}

	public sealed class AudioClip : Object
	{
		// a blank clip (art not written) lasts one second of game time
		public float length = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_playing;
		float m_startTime;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public bool isPlaying { get { return m_playing && clip != null && (loop || Time.time - m_startTime < clip.length); } }
		public void Play() { m_playing = true; m_startTime = Time.time; }
		public void Stop() { m_playing = false; }
	}

	public sealed class AudioListener : Behaviour { }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.m_gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in Player.FindObjects(typeof(Camera), false))
					if (((Camera)o).enabled)
						list.Add((Camera)o);
				return list.ToArray();
			}
		}
		float pixelWidth { get { return Screen.width * rect.width; } }
		float pixelHeight { get { return Screen.height * rect.height; } }
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformDirection(position - transform.position);
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Math.Max(p.z, 1E-05f), w = h * pixelWidth / pixelHeight;
			return new Vector3(0.5f + p.x / (2f * w), 0.5f + p.y / (2f * h), p.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			float vx = position.x / pixelWidth - 0.5f, vy = position.y / pixelHeight - 0.5f;
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * pixelWidth / pixelHeight;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(vx * 2f * w, vy * 2f * h, 1f)));
		}
	}

	public class Renderer : Component
	{
		Material m_material;
		Material[] m_materials;
		public bool enabled = true;
		public int lightmapIndex = -1;
		public Vector4 lightmapTilingOffset = new Vector4(1f, 1f, 0f, 0f);
		public Material sharedMaterial
		{
			get { return sharedMaterials[0]; }
			set { sharedMaterials = new[] { value }; }
		}
		public Material[] sharedMaterials
		{
			get { return m_materials ?? (m_materials = new[] { new Material((Shader)null) }); }
			set { m_materials = value; m_material = null; }
		}
		public Material material
		{
			get { return m_material ?? (m_material = sharedMaterials[0] = new Material(sharedMaterials[0])); }
			set { sharedMaterial = value; m_material = value; }
		}
		/// <summary>
		/// Hands back the shared array itself. Unity's materials getter gives this renderer its own
		/// copy of each material first, so here a change to these materials is not kept to this
		/// renderer.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
	}

	public sealed class MeshRenderer : Renderer { }
	public sealed class SkinnedMeshRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		Mesh m_mesh;
		public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		/// <summary>
		/// Both are empty: the mesh keeps what was set and no normals are computed, unlike Unity.
		/// </summary>
		public void Optimize() { }
		public void RecalculateNormals() { }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader, made and cached on first use. Unity's Shader.Find returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_shaders.TryGetValue(name, out s))
				s_shaders[name] = s = new Shader { m_name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			m_name = source.m_name;
			foreach (KeyValuePair<string, object> p in source.m_values)
				m_values[p.Key] = p.Value;
		}
		public void SetFloat(string name, float value) { m_values[name] = value; }
		public void SetTexture(string name, Texture value) { m_values[name] = value; }
		public void SetTextureOffset(string name, Vector2 offset) { m_values[name + "_ST_Offset"] = offset; }
		public void SetTextureScale(string name, Vector2 scale) { m_values[name + "_ST_Scale"] = scale; }
	}

	public class Texture : Object
	{
		// a blank texture (art not written) is 2 x 2
		internal int m_width = 2, m_height = 2;
		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	public sealed class Texture2D : Texture
	{
		internal Texture2D() { }
	}

	public sealed class RenderTexture : Texture
	{
		internal RenderTexture() { }
	}

	public sealed class Sprite : Object
	{
		internal Texture2D m_texture;
		internal Rect m_rect = new Rect(0f, 0f, 2f, 2f);
		internal Vector2 m_pivot;
		public Rect rect { get { return m_rect; } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { m_texture = texture, m_rect = rect, m_pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y), m_name = texture != null ? texture.name : "" };
		}
	}

	public sealed class LightProbes : Object { }

	public sealed class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public enum LightmapsMode { Single = 0, Dual = 1, Directional = 2 }

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
		public static LightmapsMode lightmapsMode;
		public static LightProbes lightProbes;
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray, ambientLight = Color.gray;
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Material skybox;
	}

	public static class StaticBatchingUtility
	{
		/// <summary>
		/// Empty in this stub; Unity merges the static meshes under the root into batches.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum VerticalWrapMode { Truncate, Overflow }

	public struct UIVertex
	{
		public Color32 color;
	}

	public sealed class Canvas : Behaviour { }

	public sealed class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public sealed class CanvasRenderer : Component
	{
		Color m_color = Color.white;
		public void SetColor(Color color) { m_color = color; }
	}

	// ---- physics ----
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Rigidbody attachedRigidbody { get { return m_gameObject.GetComponentInParent<Rigidbody>(); } }
		// the world box the collider fills, from its transform (rotation left aside)
		internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds WorldBounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public sealed class SphereCollider : Collider
	{
		internal Vector3 center;
		public float radius = 0.5f;
		internal override Bounds WorldBounds
		{
			get { Vector3 s = transform.lossyScale; float d = 2f * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d)); }
		}
	}

	public sealed class CapsuleCollider : Collider
	{
		internal Vector3 center;
		public float radius = 0.5f;
		internal float height = 2f;
		internal int direction = 1;
		internal override Bounds WorldBounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = new Vector3(2f * radius, 2f * radius, 2f * radius);
				size[direction] = Math.Max(height, 2f * radius);
				return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, s));
			}
		}
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, inertiaTensor = Vector3.one;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		public float drag;
		public bool isKinematic, useGravity = true, detectCollisions = true;
		/// <summary>
		/// Velocity changes at once by force times fixedDeltaTime, with no mass term, which matches
		/// a body of mass 1. Unity divides by the body's mass and applies the force in the next
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
	}

	public class Collision
	{
		internal Collider collider;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public struct RaycastHit
	{
		internal Collider m_collider;
		internal float distance;
		public Vector3 point;
		public Collider collider { get { return m_collider; } }
		public Transform transform { get { return m_collider != null ? m_collider.transform : null; } }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<int> s_ignored = new HashSet<int>();
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore)
				s_ignored.Add(key);
			else
				s_ignored.Remove(key);
		}
		internal static bool GetIgnoreLayerCollision(int layer1, int layer2) { return s_ignored.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2)); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray.origin, ray.direction, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }
		// nearest first; each collider answers as the box it fills
		static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			foreach (Object o in Player.FindObjects(typeof(Collider), false))
			{
				Collider c = (Collider)o;
				// Triggers are always skipped, though Unity's raycasts hit triggers by default. A
				// box that holds the origin is hit at distance 0, while Unity does not report
				// colliders the ray starts inside.
				if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.WorldBounds;
				float near = 0f, far = distance;
				bool hit = true;
				for (int i = 0; i < 3 && hit; i++)
				{
					float lo = b.min[i], hi = b.max[i];
					if (Math.Abs(dir[i]) < 1E-08f)
						hit = origin[i] >= lo && origin[i] <= hi;
					else
					{
						float t1 = (lo - origin[i]) / dir[i], t2 = (hi - origin[i]) / dir[i];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
						hit = near <= far;
					}
				}
				if (hit)
					hits.Add(new RaycastHit { m_collider = c, distance = near, point = origin + dir * near });
			}
			// Unity leaves the order of RaycastAll results undefined; here callers can rely on it.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}

	// contacts from the colliders' boxes, once a frame: OnTriggerEnter/Stay/Exit and OnCollisionEnter/Stay/Exit
	// go to both objects when one of them has a Rigidbody, as in Unity
	static class Contacts
	{
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		internal static void Simulate()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (Object o in Player.FindObjects(typeof(Collider), false))
				if (((Collider)o).enabled)
					colliders.Add((Collider)o);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// A kinematic Rigidbody counts like any other, while Unity sends OnCollision
					// messages only when at least one of the two bodies is not kinematic. Overlaps
					// here only send messages; they never push objects apart or change velocity.
					if (a.attachedRigidbody == null && b.attachedRigidbody == null)
						continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody)
						continue;
					if (Physics.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer))
						continue;
					Bounds ba = a.WorldBounds, bb = b.WorldBounds;
					bool overlap = true;
					for (int k = 0; k < 3 && overlap; k++)
						overlap = ba.min[k] <= bb.max[k] && bb.min[k] <= ba.max[k];
					if (overlap)
						now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
				Tell(a, b, s_touching.Contains((a, b)) ? "Stay" : "Enter");
			foreach ((Collider a, Collider b) in s_touching)
				if (!now.Contains((a, b)) && a != null && b != null)
					Tell(a, b, "Exit");
			s_touching = now;
		}

		static void Tell(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Player.Send(a.gameObject, "OnTrigger" + phase, b, true);
				Player.Send(b.gameObject, "OnTrigger" + phase, a, true);
			}
			else
			{
				Player.Send(a.gameObject, "OnCollision" + phase, new Collision { collider = b }, true);
				Player.Send(b.gameObject, "OnCollision" + phase, new Collision { collider = a }, true);
			}
		}
	}

	// ---- navigation (pre-5.5 layout: in UnityEngine) ----
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public sealed class NavMeshPath
	{
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
	}

	// the ground is open everywhere: an agent walks straight to its destination at its speed
	public sealed class NavMeshAgent : Behaviour
	{
		Vector3 m_destination;
		bool m_hasPath, m_stopped;
		public float speed = 3.5f, acceleration = 8f, angularSpeed = 120f, stoppingDistance, height = 2f, radius = 0.5f;
		public bool autoBraking = true, autoRepath = true, autoTraverseOffMeshLink = true;
		public int avoidancePriority = 50;
		public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public bool pathPending { get { return false; } }
		/// <summary>
		/// Always succeeds and the agent sets off on the next Advance. Unity can return false and
		/// plans its path over the baked navigation mesh.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			m_destination = target;
			m_hasPath = true;
			m_stopped = false;
			return true;
		}
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
		public void Stop() { m_stopped = true; }

		internal void Advance(float dt)
		{
			if (!m_hasPath || m_stopped || !m_gameObject.activeInHierarchy)
				return;
			Vector3 pos = transform.position, to = m_destination - pos;
			float dist = to.magnitude;
			if (dist <= Math.Max(stoppingDistance, 0.001f))
			{
				if (dist <= 0.001f)
					m_hasPath = false;
				return;
			}
			// The agent moves straight at full speed, with no acceleration or braking, and turns
			// to face its motion at once. The acceleration, angularSpeed and avoidance settings
			// that Unity's agent uses are ignored.
			float step = Math.Min(speed * dt, dist - stoppingDistance);
			Vector3 dir = to / dist;
			transform.position = pos + dir * step;
			Vector3 flat = new Vector3(dir.x, 0f, dir.z);
			if (flat.sqrMagnitude > 1E-06f)
				transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}

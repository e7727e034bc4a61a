// Stand-in for the Unity engine: animation, particles, audio, camera, rendering and physics components as
// plain state holders that keep what the code sets (a clip plays for its length in game time; a NavMeshAgent
// moves to its destination at its speed; raycasts answer from the colliders' positions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState
	{
		internal Animation m_owner;
		internal float m_startTime;
		internal bool m_playing;
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float speed = 1f;
		public float weight = 1f;
		public bool enabled
		{
			get { return m_playing; }
			set { if (value && !m_playing) m_startTime = Time.time; m_playing = value; }
		}
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float time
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
				return m_playing && (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || time < length);
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		AnimationClip m_clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public AnimationClip clip
		{
			get { return m_clip ?? (m_clip = new AnimationClip { m_name = m_gameObject != null ? m_gameObject.m_name : "" }); }
			set { m_clip = value; }
		}
		// a state that is not known is a blank clip of that name (the art is not written)
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s))
				{
					AnimationClip c = m_clip != null && m_clip.m_name == name ? m_clip : new AnimationClip { m_name = name };
					m_states[name] = s = new AnimationState { m_owner = this, name = name, clip = c, wrapMode = c.wrapMode };
				}
				return s;
			}
		}
		public void AddClip(AnimationClip clip, string newName) { m_states[newName] = new AnimationState { m_owner = this, name = newName, clip = clip, wrapMode = clip.wrapMode }; }
		public AnimationClip GetClip(string name) { return this[name].clip; }
		public int GetClipCount() { return m_states.Count; }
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
		public bool IsPlaying(string name) { return m_states.ContainsKey(name) && m_states[name].playing; }
		public bool Play() { return Play(clip.m_name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			foreach (AnimationState s in m_states.Values)
				s.m_playing = false;
			AnimationState st = this[animation];
			st.m_playing = true;
			st.m_startTime = Time.time;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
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
		public void Sample() { }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
	}

	public class Motion : Object { }

	public sealed class AnimationClip : Motion
	{
		// a blank clip (art not written) lasts one second of game time
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
	}

	public sealed class AnimationClipPair
	{
		public AnimationClip originalClip;
		public AnimationClip overrideClip;
	}

	public sealed class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_overrides = new Dictionary<string, AnimationClip>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public AnimationClipPair[] clips
		{
			get
			{
				List<AnimationClipPair> list = new List<AnimationClipPair>();
				foreach (KeyValuePair<string, AnimationClip> p in m_overrides)
					list.Add(new AnimationClipPair { originalClip = new AnimationClip { m_name = p.Key }, overrideClip = p.Value });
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
		internal float m_length, m_normalizedTime;
		public int nameHash;
		public float length { get { return m_length; } }
		public float normalizedTime { get { return m_normalizedTime; } }
		public bool loop { get { return false; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
	}

	public struct AnimatorTransitionInfo
	{
		public int nameHash;
		public float normalizedTime;
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
		readonly Dictionary<int, float> m_layerWeights = new Dictionary<int, float>();
		int m_state;
		float m_stateStart;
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
		public void SetInteger(string name, int value) { m_params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_params[id] = value; }
		public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
		public int GetInteger(int id) { return Get<int>(id); }
		public void SetTrigger(string name) { m_params[StringToHash(name)] = true; }
		public void SetLayerWeight(int layerIndex, float weight) { m_layerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) { float w; return m_layerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }
		public void Play(string stateName) { CrossFade(stateName, 0f); }
		public void CrossFade(string stateName, float transitionDuration)
		{
			m_state = StringToHash(stateName);
			m_stateStart = Time.time;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { nameHash = m_state, m_length = 1f, m_normalizedTime = (Time.time - m_stateStart) * speed };
		}
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
	}

	public sealed class ParticleSystem : Component
	{
		bool m_playing;
		float m_startTime;
		// a blank effect (art not written) plays once for one second of game time
		public float duration = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float startRotation, startDelay, startSpeed = 5f, startSize = 1f, startLifetime = 5f, playbackSpeed = 1f, emissionRate = 10f;
		public Color startColor = Color.white;
		public bool isPlaying { get { return m_playing && (loop || Time.time - m_startTime < duration); } }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.m_playing = true;
				ps.m_startTime = Time.time;
			}
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				ps.m_playing = false;
		}
		public void Pause() { m_playing = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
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
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get { return m_playing && clip != null && (loop || Time.time - m_startTime < clip.length); } }
		public void Play() { m_playing = true; m_startTime = Time.time; }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
		public bool orthographic;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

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
			if (orthographic)
				return new Vector3(0.5f + p.x / (2f * orthographicSize * pixelWidth / pixelHeight), 0.5f + p.y / (2f * orthographicSize), p.z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Math.Max(p.z, 1E-05f), w = h * pixelWidth / pixelHeight;
			return new Vector3(0.5f + p.x / (2f * w), 0.5f + p.y / (2f * h), p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			float vx = position.x / pixelWidth - 0.5f, vy = position.y / pixelHeight - 0.5f;
			if (orthographic)
				return new Ray(transform.TransformPoint(new Vector3(vx * 2f * orthographicSize * pixelWidth / pixelHeight, vy * 2f * orthographicSize, 0f)), transform.forward);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * pixelWidth / pixelHeight;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(vx * 2f * w, vy * 2f * h, 1f)));
		}
	}

	public class Renderer : Component
	{
		Material m_material;
		Material[] m_materials;
		public bool enabled = true;
		public bool castShadows, receiveShadows;
		public int lightmapIndex = -1;
		public int sortingOrder;
		public Vector4 lightmapTilingOffset = new Vector4(1f, 1f, 0f, 0f);
		public bool isVisible { get { return enabled && m_gameObject.activeInHierarchy; } }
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
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
	}

	public sealed class MeshRenderer : Renderer { }
	public sealed class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_mesh;
		public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
		public Mesh sharedMesh { get { return mesh; } set { m_mesh = value; } }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public void Optimize() { }
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
		public void RecalculateBounds() { }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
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
		public int renderQueue = -1;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			m_name = source.m_name;
			renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, object> p in source.m_values)
				m_values[p.Key] = p.Value;
		}
		T Get<T>(string name) { object v; return m_values.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public Color color { get { return HasProperty("_Color") ? GetColor("_Color") : Color.white; } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public bool HasProperty(string name) { return m_values.ContainsKey(name); }
		public void SetFloat(string name, float value) { m_values[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetColor(string name, Color value) { m_values[name] = value; }
		public Color GetColor(string name) { return Get<Color>(name); }
		public void SetTexture(string name, Texture value) { m_values[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name); }
		public void SetTextureOffset(string name, Vector2 offset) { m_values[name + "_ST_Offset"] = offset; }
		public Vector2 GetTextureOffset(string name) { return Get<Vector2>(name + "_ST_Offset"); }
		public void SetTextureScale(string name, Vector2 scale) { m_values[name + "_ST_Scale"] = scale; }
		public Vector2 GetTextureScale(string name) { object v; return m_values.TryGetValue(name + "_ST_Scale", out v) ? (Vector2)v : Vector2.one; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		// a blank texture (art not written) is 2 x 2
		internal int m_width = 2, m_height = 2;
		public int width { get { return m_width; } set { m_width = value; } }
		public int height { get { return m_height; } set { m_height = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_width = width; m_height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		internal Texture2D() { }
		public void Apply() { }
	}

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; }
		internal RenderTexture() { }
	}

	public sealed class Sprite : Object
	{
		internal Texture2D m_texture;
		internal Rect m_rect = new Rect(0f, 0f, 2f, 2f);
		internal Vector2 m_pivot;
		public Rect rect { get { return m_rect; } }
		public Rect textureRect { get { return m_rect; } }
		public Texture2D texture { get { return m_texture; } }
		public Vector2 pivot { get { return m_pivot; } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { m_texture = texture, m_rect = rect, m_pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y), m_name = texture != null ? texture.name : "" };
		}
	}

	public sealed class LightProbes : Object { }

	public sealed class LightmapData
	{
		public Texture2D lightmapFar, lightmapNear;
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
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
		public Color color = Color.white;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum VerticalWrapMode { Truncate, Overflow }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public struct UIVertex
	{
		public Vector3 position, normal;
		public Color32 color;
		public Vector2 uv0, uv1;
		public Vector4 tangent;
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
		public bool overrideSorting;
		public float planeDistance = 100f, scaleFactor = 1f;
	}

	public sealed class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}

	public sealed class CanvasRenderer : Component
	{
		Color m_color = Color.white;
		public void SetColor(Color color) { m_color = color; }
		public Color GetColor() { return m_color; }
		public void SetAlpha(float alpha) { m_color.a = alpha; }
		public float GetAlpha() { return m_color.a; }
	}

	// ---- physics ----
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		// the world box the collider fills, from its transform (rotation left aside)
		internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public Bounds bounds { get { return WorldBounds; } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds WorldBounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds WorldBounds
		{
			get { Vector3 s = transform.lossyScale; float d = 2f * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d)); }
		}
	}

	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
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

	public sealed class MeshCollider : Collider { }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, inertiaTensor = Vector3.one;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, detectCollisions = true;
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct RaycastHit
	{
		internal Collider m_collider;
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get { return m_collider; } }
		public Transform transform { get { return m_collider != null ? m_collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_collider != null ? m_collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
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
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return s_ignored.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2)); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray.origin, ray.direction, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return RaycastAll(ray.origin, ray.direction, distance, layerMask); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }
		// nearest first; each collider answers as the box it fills
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			foreach (Object o in Player.FindObjects(typeof(Collider), false))
			{
				Collider c = (Collider)o;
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
					hits.Add(new RaycastHit { m_collider = c, distance = near, point = origin + dir * near, normal = -dir });
			}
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
		internal Vector3[] m_corners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
		public Vector3[] corners { get { return m_corners; } }
		public void ClearCorners() { m_corners = new Vector3[0]; }
	}

	// the ground is open everywhere: an agent walks straight to its destination at its speed
	public sealed class NavMeshAgent : Behaviour
	{
		Vector3 m_destination;
		bool m_hasPath, m_stopped;
		public float speed = 3.5f, acceleration = 8f, angularSpeed = 120f, stoppingDistance, height = 2f, radius = 0.5f, baseOffset;
		public bool autoBraking = true, autoRepath = true, autoTraverseOffMeshLink = true, updatePosition = true, updateRotation = true;
		public int avoidancePriority = 50;
		public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public Vector3 velocity;
		public bool pathPending { get { return false; } }
		public bool hasPath { get { return m_hasPath; } }
		public bool isOnNavMesh { get { return true; } }
		public Vector3 destination { get { return m_destination; } set { SetDestination(value); } }
		public float remainingDistance { get { return m_hasPath ? Vector3.Distance(transform.position, m_destination) : 0f; } }
		public bool SetDestination(Vector3 target)
		{
			m_destination = target;
			m_hasPath = true;
			m_stopped = false;
			return true;
		}
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			path.m_corners = new[] { transform.position, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
		public void Stop() { m_stopped = true; velocity = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void Resume() { m_stopped = false; }
		public void ResetPath() { m_hasPath = false; velocity = Vector3.zero; }
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; m_hasPath = false; return true; }
		public void Move(Vector3 offset) { transform.position += offset; }

		internal void Advance(float dt)
		{
			if (!m_hasPath || m_stopped || !m_gameObject.activeInHierarchy)
			{
				velocity = Vector3.zero;
				return;
			}
			Vector3 pos = transform.position, to = m_destination - pos;
			float dist = to.magnitude;
			if (dist <= Math.Max(stoppingDistance, 0.001f))
			{
				velocity = Vector3.zero;
				if (dist <= 0.001f)
					m_hasPath = false;
				return;
			}
			float step = Math.Min(speed * dt, dist - stoppingDistance);
			Vector3 dir = to / dist;
			velocity = dir * speed;
			if (updatePosition)
				transform.position = pos + dir * step;
			Vector3 flat = new Vector3(dir.x, 0f, dir.z);
			if (updateRotation && flat.sqrMagnitude > 1E-06f)
				transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}

// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): widgets
// are plain data holders, and their events (onClick, onValueChanged, onEndEdit, EventTrigger) work.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		// the persistent calls (made in the editor, part of a prefab): a target object and its public method's name;
		// Instantiate copies them, pointed at the copied targets, while runtime listeners (AddListener) stay behind;
		// they run before the runtime listeners and RemoveAllListeners leaves them
		// a call may carry its own argument, as the editor's int, float, string or object calls do
		internal readonly List<KeyValuePair<Object, string>> m_persistent = new List<KeyValuePair<Object, string>>();
		internal readonly Dictionary<int, object> m_persistentArgs = new Dictionary<int, object>();
		public abstract void RemoveAllListeners();
		internal void InvokePersistent(Type argType, object arg)
		{
			KeyValuePair<Object, string>[] calls = m_persistent.ToArray();
			for (int i = 0; i < calls.Length; i++)
			{
				KeyValuePair<Object, string> call = calls[i];
				if (call.Key == null)
					continue;
				object own;
				if (m_persistentArgs.TryGetValue(i, out own))
				{
					call.Key.GetType().GetMethod(call.Value, new[] { own.GetType() }).Invoke(call.Key, new[] { own });
					continue;
				}
				// a method taking the event's argument (a dynamic call), else one taking none
				System.Reflection.MethodInfo m = argType == null ? null : call.Key.GetType().GetMethod(call.Value, new[] { argType });
				if (m != null)
					m.Invoke(call.Key, new[] { arg });
				else
					call.Key.GetType().GetMethod(call.Value, Type.EmptyTypes).Invoke(call.Key, null);
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
		public override void RemoveAllListeners() { m_calls.Clear(); }
		public void Invoke()
		{
			InvokePersistent(null, null);
			foreach (UnityAction call in m_calls.ToArray())
				call();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_calls.Remove(call); }
		public override void RemoveAllListeners() { m_calls.Clear(); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent(typeof(T0), arg0);
			foreach (UnityAction<T0> call in m_calls.ToArray())
				call(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position;
	}

	public struct RaycastResult { }

	public class EventSystem : UIBehaviour
	{
		static EventSystem s_current;
		public GameObject currentSelectedGameObject;
		// the scene's event system; a scene that has none gets a blank one
		public static EventSystem current
		{
			get
			{
				// Unity's current is null when no event system is enabled; this stub finds one, or
				// makes one on a new object, and keeps it.
				if (s_current == null)
					s_current = (EventSystem)FindObjectOfType(typeof(EventSystem)) ?? new GameObject("EventSystem").AddComponent<EventSystem>();
				return s_current;
			}
		}
		// there is no pointer over the headless screen
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
		/// <summary>
		/// Unity clears the list and fills it with the hits of every raycaster; this stub leaves
		/// the list as it was given.
		/// </summary>
		public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults) { }

		// a tap on a UI object: pointer down, up and click, as the event system passes them on
		internal static void Tap(GameObject go)
		{
			PointerEventData ev = new PointerEventData(current);
			current.currentSelectedGameObject = go;
			bool handled = false;
			foreach (UnityEngine.UI.Selectable s in go.GetComponents<UnityEngine.UI.Selectable>())
			{
				if (!s.IsActive() || !s.IsInteractable())
					continue;
				handled = true;
				s.OnPointerEnter(ev);
				s.OnPointerDown(ev);
				s.OnPointerUp(ev);
				if (s is UnityEngine.UI.Button)
					((UnityEngine.UI.Button)s).OnPointerClick(ev);
				else if (s is UnityEngine.UI.Toggle)
					((UnityEngine.UI.Toggle)s).OnPointerClick(ev);
				s.OnPointerExit(ev);
			}
			foreach (EventTrigger trigger in go.GetComponents<EventTrigger>())
			{
				if (!trigger.enabled || trigger.delegates == null)
					continue;
				handled = true;
				foreach (EventTriggerType type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick })
					foreach (EventTrigger.Entry e in trigger.delegates.ToArray())
						if (e.eventID == type && e.callback != null)
							e.callback.Invoke(ev);
			}
			if (!handled)
				foreach (string message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
					Player.Send(go, message, null, false);
		}
	}

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}
		/// <summary>
		/// Unity's delegates never gives null, as it makes an empty list on first read; here it
		/// stays null until set, and Tap then skips the trigger.
		/// </summary>
		public List<Entry> delegates;
	}
}

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		internal static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
					disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f
				};
			}
		}
	}

	public abstract class Graphic : UIBehaviour
	{
		protected Color m_Color = Color.white;
		public Material material;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
		/// <summary>
		/// Unity fades the color over the duration and keeps the renderer's alpha unless useAlpha
		/// is set; this stub sets the whole target color at once and ignores the other arguments.
		/// </summary>
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { canvasRenderer.SetColor(targetColor); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		protected string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		internal int fontSize = 14;
		public bool supportRichText = true;
		public TextAnchor alignment;
		public VerticalWrapMode verticalOverflow;
		// the width of the text in one line, with rich-text tags left out: each character takes half the font size, a wide (CJK) one all of it
		public float preferredWidth
		{
			get
			{
				float w = 0f;
				bool tag = false;
				foreach (char c in m_Text)
				{
					if (supportRichText && c == '<') tag = true;
					if (!tag) w += c > 0x2E80 ? fontSize : fontSize * 0.5f;
					if (supportRichText && c == '>') tag = false;
				}
				return w;
			}
		}
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		float m_FillAmount = 1f;
		public Sprite sprite;
		public Type type;
		public bool preserveAspect;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		bool m_Interactable = true, m_Pressed;
		Graphic m_TargetGraphic;
		public Transition transition = Transition.ColorTint;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		// a placeholder's target graphic is its Image, as a made widget's is
		public Graphic targetGraphic
		{
			get
			{
				if (m_TargetGraphic == null && gameObject.m_placeholder)
					m_TargetGraphic = GetComponent<Image>();
				return m_TargetGraphic;
			}
			set { m_TargetGraphic = value; }
		}
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		/// <summary>
		/// Unity also denies interaction when a parent CanvasGroup has interactable turned off;
		/// this stub reads only the interactable flag.
		/// </summary>
		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}
		protected bool IsPressed() { return m_Pressed && IsActive(); }
		public virtual void OnPointerDown(PointerEventData eventData) { m_Pressed = true; }
		public virtual void OnPointerUp(PointerEventData eventData) { m_Pressed = false; }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
				onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool m_IsOn;
		ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null)
					m_Group.m_Toggles.Remove(this);
				m_Group = value;
				if (value != null && !value.m_Toggles.Contains(this))
					value.m_Toggles.Add(this);
				if (value != null && m_IsOn)
					value.NotifyToggleOn(this);
			}
		}
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.m_Toggles.Contains(this) && !m_Group.AnyOtherOn(this))
					return;
				m_IsOn = value;
				if (value && m_Group != null)
					m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
				isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> m_Toggles = new List<Toggle>();
		internal bool allowSwitchOff;
		internal bool AnyOtherOn(Toggle toggle) { return m_Toggles.Exists(t => t != toggle && t.isOn); }
		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in m_Toggles.ToArray())
				if (t != toggle && t.isOn)
				{
					bool keep = allowSwitchOff;
					allowSwitchOff = true;
					t.isOn = false;
					allowSwitchOff = keep;
				}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float m_Value, m_MinValue, m_MaxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				if (m_Value == v)
					return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float> { }
		float m_Value, m_Size = 0.2f;
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (m_Value == v)
					return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
		RectTransform m_Content;
		Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
		public bool horizontal = true, vertical = true, inertia = true;
		// a placeholder's content and scroll bars are blank children, as a made scroll view's are
		public RectTransform content
		{
			get { if (m_Content == null && gameObject.m_placeholder) m_Content = (RectTransform)transform.Find("Content"); return m_Content; }
			set { m_Content = value; }
		}
		public Scrollbar horizontalScrollbar
		{
			get { if (m_HorizontalScrollbar == null && gameObject.m_placeholder) m_HorizontalScrollbar = transform.Find("Scrollbar Horizontal").GetComponent<Scrollbar>(); return m_HorizontalScrollbar; }
			set { m_HorizontalScrollbar = value; }
		}
		public Scrollbar verticalScrollbar
		{
			get { if (m_VerticalScrollbar == null && gameObject.m_placeholder) m_VerticalScrollbar = transform.Find("Scrollbar Vertical").GetComponent<Scrollbar>(); return m_VerticalScrollbar; }
			set { m_VerticalScrollbar = value; }
		}
		public Vector2 velocity;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		/// <summary>
		/// Unity derives this position from where the content lies and, when it is set, moves the
		/// content and raises onValueChanged in a later frame; here the value is only stored,
		/// passed to the scroll bars and reported at once, and the content does not move.
		/// </summary>
		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set
			{
				if (m_NormalizedPosition == value)
					return;
				m_NormalizedPosition = value;
				if (m_HorizontalScrollbar != null)
					m_HorizontalScrollbar.value = value.x;
				if (m_VerticalScrollbar != null)
					m_VerticalScrollbar.value = value.y;
				onValueChanged.Invoke(value);
			}
		}
		public float verticalNormalizedPosition { get { return m_NormalizedPosition.y; } set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); } }
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		string m_Text = "";
		public int characterLimit;
		public SubmitEvent onEndEdit = new SubmitEvent();
		/// <summary>
		/// Unity reports true while the field is being edited; this stub always gives false.
		/// </summary>
		public bool isFocused { get { return false; } }
		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit)
					v = v.Substring(0, characterLimit);
				m_Text = v;
			}
		}
	}

	/// <summary>
	/// Unity places the children in a grid of these cells; this stub only holds the sizes and moves
	/// nothing.
	/// </summary>
	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize = new Vector2(100f, 100f), spacing;
	}

	public class LayoutElement : UIBehaviour
	{
		public bool ignoreLayout;
		public float minWidth = -1f;
	}

	public class CanvasScaler : UIBehaviour { }

	public class GraphicRaycaster : UIBehaviour { }

	public class Mask : UIBehaviour { }

	public abstract class BaseVertexEffect : UIBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);
	}
}

// Stand-in for Unity's UI, events and event system: components hold their state and raise their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		protected List<Delegate> m_Calls = new List<Delegate>();
		public void RemoveAllListeners() { m_Calls.Clear(); }
		public int GetListenerCount() { return m_Calls.Count; }
		protected void InvokeAll(params object[] args)
		{
			foreach (Delegate d in m_Calls.ToList())
			{
				try { d.DynamicInvoke(args); }
				catch (System.Reflection.TargetInvocationException e) { Engine.Report(e.InnerException); }
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
		public void Invoke() { InvokeAll(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
		public void Invoke(T0 arg0) { InvokeAll(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public Vector2 delta;
		public Vector2 pressPosition;
		public GameObject pointerPress;
		public GameObject pointerDrag;
		public GameObject pointerEnter;
		public bool dragging;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public float distance;
		public int index;
	}

	public class UIBehaviour : MonoBehaviour { }

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp }

	// Calls the entries set in the inspector for a pointer event on its object.
	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();
		void Run(EventTriggerType id, BaseEventData data) { foreach (Entry e in triggers) if (e.eventID == id) e.callback.Invoke(data); }
		public virtual void OnPointerDown(PointerEventData eventData) { Run(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Run(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerEnter(PointerEventData eventData) { Run(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { Run(EventTriggerType.PointerExit, eventData); }
	}

	public class EventSystem : UIBehaviour
	{
		static List<EventSystem> s_Systems = new List<EventSystem>();
		static PointerEventData s_Pointer;
		static GameObject s_Hover;
		/// <summary>
		/// This gives the last enabled event system. Unity's `EventSystem.current` gives the first
		/// one enabled unless `current` is set, and this stub has no setter.
		/// </summary>
		public static EventSystem current { get { return s_Systems.LastOrDefault(s => s != null && s.isActiveAndEnabled); } }
		public GameObject currentSelectedGameObject;

		void OnEnable() { s_Systems.Add(this); }
		void OnDisable() { s_Systems.Remove(this); }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		public bool IsPointerOverGameObject() { return Hits(Input.mousePosition).Count > 0; }

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			int i = 0;
			foreach (Graphic g in Hits(eventData.position))
				raycastResults.Add(new RaycastResult { gameObject = g.gameObject, index = i++ });
		}

		static List<Graphic> Hits(Vector2 point)
		{
			List<Graphic> order = new List<Graphic>();
			foreach (GameObject root in Engine.Roots())
				foreach (Transform t in root.transform.Subtree())
					foreach (Graphic g in t.gameObject.GetComponents<Graphic>())
						if (g.raycastTarget && g.isActiveAndEnabled && g.Contains(point)) order.Add(g);
			order.Reverse();
			return order.OrderByDescending(g => g.SortingOrder).ToList();
		}

		static T Handler<T>(GameObject go) where T : class
		{
			for (Transform t = go != null ? go.transform : null; t != null; t = t.m_Parent)
			{
				T h = t.gameObject.GetComponents<MonoBehaviour>().OfType<T>().FirstOrDefault(x => ((Behaviour)(object)x).isActiveAndEnabled);
				if (h != null) return h;
			}
			return null;
		}

		// The handler of pointer enter under the mouse changes: exit to the old one, enter to the new one.
		static void Hover(EventSystem es, Vector2 pos)
		{
			Graphic top = Hits(pos).FirstOrDefault();
			IPointerEnterHandler enter = Handler<IPointerEnterHandler>(top != null ? top.gameObject : null);
			GameObject now = enter != null ? ((Component)enter).gameObject : null;
			if (now == s_Hover) return;
			// Exit goes only to the nearest exit handler above the old object, and enter only to
			// the nearest enter handler above the new one. Unity instead sends exit and enter to
			// every object up to the root the two objects share.
			IPointerExitHandler exit = s_Hover != null ? Handler<IPointerExitHandler>(s_Hover) : null;
			s_Hover = now;
			PointerEventData data = new PointerEventData(es) { position = pos, pointerEnter = now };
			if (exit != null) exit.OnPointerExit(data);
			if (enter != null) enter.OnPointerEnter(data);
		}

		// The pointer input module: pointer down (which selects the control pressed, or none), up and drags for the handler interfaces, from Input's mouse.
		internal static void Process()
		{
			EventSystem es = current;
			if (es == null) return;
			Vector2 pos = Input.mousePosition;
			Hover(es, pos);
			if (Input.GetMouseButtonDown(0))
			{
				Graphic hit = Hits(pos).FirstOrDefault();
				s_Pointer = new PointerEventData(es) { position = pos, pressPosition = pos, pointerEnter = hit != null ? hit.gameObject : null };
				Selectable pressed = Handler<Selectable>(s_Pointer.pointerEnter);
				es.SetSelectedGameObject(pressed != null ? pressed.gameObject : null);
				IPointerDownHandler down = Handler<IPointerDownHandler>(s_Pointer.pointerEnter);
				s_Pointer.pointerPress = down != null ? ((Component)down).gameObject : null;
				IDragHandler drag = Handler<IDragHandler>(s_Pointer.pointerEnter);
				s_Pointer.pointerDrag = drag != null ? ((Component)drag).gameObject : null;
				if (down != null) down.OnPointerDown(s_Pointer);
				return;
			}
			if (s_Pointer == null) return;
			s_Pointer.delta = pos - s_Pointer.position;
			s_Pointer.position = pos;
			// A drag begins on any movement of the held left button. Unity waits until the pointer
			// has moved past the event system's drag threshold, which is 10 pixels by default.
			// This stub reads only the left mouse button.
			if (s_Pointer.pointerDrag != null && Input.GetMouseButton(0) && s_Pointer.delta != Vector2.zero)
			{
				if (!s_Pointer.dragging)
				{
					s_Pointer.dragging = true;
					IBeginDragHandler begin = Handler<IBeginDragHandler>(s_Pointer.pointerDrag);
					if (begin != null) begin.OnBeginDrag(s_Pointer);
				}
				IDragHandler drag = Handler<IDragHandler>(s_Pointer.pointerDrag);
				if (drag != null) drag.OnDrag(s_Pointer);
			}
			if (Input.GetMouseButtonUp(0))
			{
				IPointerUpHandler up = Handler<IPointerUpHandler>(s_Pointer.pointerPress);
				if (up != null) up.OnPointerUp(s_Pointer);
				if (s_Pointer.dragging)
				{
					IEndDragHandler end = Handler<IEndDragHandler>(s_Pointer.pointerDrag);
					if (end != null) end.OnEndDrag(s_Pointer);
				}
				s_Pointer = null;
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		internal int SortingOrder { get { Canvas c = canvas; return c != null ? c.sortingOrder : 0; } }
		internal bool Contains(Vector2 point)
		{
			Vector3[] corners = new Vector3[4];
			rectTransform.GetWorldCorners(corners);
			return point.x >= Mathf.Min(corners[0].x, corners[2].x) && point.x <= Mathf.Max(corners[0].x, corners[2].x)
				&& point.y >= Mathf.Min(corners[0].y, corners[2].y) && point.y <= Mathf.Max(corners[0].y, corners[2].y);
		}
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1f;
		public bool preserveAspect;
		/// <summary>
		/// With no sprite this stub gives null. Unity's Image falls back to its material's texture
		/// or to a plain white texture.
		/// </summary>
		public Texture mainTexture { get { return sprite != null ? sprite.texture : null; } }
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		public bool interactable = true;
		public Transition transition = Transition.ColorTint;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
	}

	/// <summary>
	/// Button takes no pointer click events here, so pressing and releasing the mouse over it never
	/// raises onClick. Unity's Button raises onClick on a pointer click while it is interactable.
	/// Here onClick is only ever invoked directly.
	/// </summary>
	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff;
		internal List<Toggle> m_Toggles = new List<Toggle>();
		public void NotifyToggleOn(Toggle toggle) { foreach (Toggle t in m_Toggles.ToList()) if (t != toggle) t.isOn = false; }
		public bool AnyTogglesOn() { return m_Toggles.Any(t => t.isOn); }
		public IEnumerable<Toggle> ActiveToggles() { return m_Toggles.Where(t => t.isOn); }
		public void SetAllTogglesOff() { foreach (Toggle t in m_Toggles.ToList()) t.isOn = false; }
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;
		bool m_IsOn;
		ToggleGroup m_Group;
		public ToggleGroup group
		{
			get { return m_Group; }
			set { if (m_Group != null) m_Group.m_Toggles.Remove(this); m_Group = value; if (value != null) value.m_Toggles.Add(this); }
		}
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				// A group that may not be switched off keeps its one toggle on.
				if (!value && m_Group != null && !m_Group.allowSwitchOff && isActiveAndEnabled && !m_Group.m_Toggles.Any(t => t != this && t.m_IsOn)) return;
				m_IsOn = value;
				if (value && m_Group != null) m_Group.NotifyToggleOn(this);
				// This stub switches the check graphic's enabled flag. Unity keeps the graphic
				// enabled and fades its alpha to 1 or 0.
				if (graphic != null) graphic.enabled = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1f;
		public bool wholeNumbers;
		float m_Value;
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.Round(v);
				if (m_Value == v) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
		public float normalizedValue { get { return maxValue == minValue ? 0f : (m_Value - minValue) / (maxValue - minValue); } set { this.value = Mathf.Lerp(minValue, maxValue, value); } }
	}

	public class InputField : Selectable
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public ContentType contentType;
		public Text textComponent;
		public Graphic placeholder;
		public int characterLimit;
		public bool readOnly;
		string m_Text = "";
		public string text
		{
			get { return m_Text; }
			set
			{
				// contentType is ignored, so any characters set on a number or name field are
				// kept. Unity's field filters the text by the validation of its content type.
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (m_Text == v) return;
				m_Text = v;
				if (textComponent != null) textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}
		public bool isFocused { get { return EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject; } }
		public void ActivateInputField() { Select(); }
		public void DeactivateInputField() { if (isFocused) EventSystem.current.SetSelectedGameObject(null); }
		/// <summary>
		/// This does nothing here. Unity moves the caret to the end of the text.
		/// </summary>
		public void MoveTextEnd(bool shift) { }
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public Sprite image;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(Sprite image) { this.image = image; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		public DropdownEvent onValueChanged = new DropdownEvent();
		public Text captionText;
		public Image captionImage;
		public List<OptionData> options = new List<OptionData>();
		int m_Value;
		public int value
		{
			get { return m_Value; }
			set
			{
				int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
				if (m_Value == v) return;
				m_Value = v;
				RefreshShownValue();
				onValueChanged.Invoke(v);
			}
		}
		public void RefreshShownValue()
		{
			if (captionText != null) captionText.text = m_Value < options.Count ? options[m_Value].text : "";
			if (captionImage != null) captionImage.sprite = m_Value < options.Count ? options[m_Value].image : null;
		}
		public void AddOptions(List<string> list) { options.AddRange(list.Select(s => new OptionData(s))); RefreshShownValue(); }
		public void AddOptions(List<OptionData> list) { options.AddRange(list); RefreshShownValue(); }
		public void AddOptions(List<Sprite> list) { options.AddRange(list.Select(s => new OptionData(s))); RefreshShownValue(); }
		public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }
	}

	public class ScrollRect : UIBehaviour
	{
		/// <summary>
		/// This stub only holds values: nothing moves content on drags or the mouse wheel, and
		/// StopMovement does nothing. Unity's ScrollRect scrolls the content and keeps the
		/// normalized positions in step with it.
		/// </summary>
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		public float verticalNormalizedPosition, horizontalNormalizedPosition;
		public void StopMovement() { }
		public Vector2 normalizedPosition { get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); } set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
	}

	// Lays its active children out from its top left corner down, as the layout pass at the end of a frame does.
	public class VerticalLayoutGroup : UIBehaviour
	{
		public float spacing;
		void LateUpdate()
		{
			Rect area = ((RectTransform)transform).rect;
			float y = area.yMax;
			foreach (Transform child in transform)
			{
				RectTransform rt = child as RectTransform;
				if (rt == null || !rt.gameObject.activeSelf) continue;
				rt.localPosition = new Vector3(area.xMin - rt.rect.xMin, y - rt.rect.yMax, rt.localPosition.z);
				y -= rt.rect.height + spacing;
			}
		}
	}

	public class GridLayoutGroup : UIBehaviour
	{
		/// <summary>
		/// This stub holds its settings but places no children. Unity's grid layout sizes and
		/// positions each child in a cell.
		/// </summary>
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
		public int constraintCount = 2;
	}
}

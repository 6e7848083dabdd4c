// Stand-in for the colour picker asset's own parts, which the game's picker scripts talk to by message: a drag point
// that answers SetDragPoint and, when pressed or dragged, sends OnDrag with the point (0..1 across its rect) to its
// object; and the saturation/brightness box that answers SetHue and OnDrag, and sends OnColorChange with the picked
// HSBColor (and SetColor at start) to its parent and everything under it.
using UnityEngine;
using UnityEngine.EventSystems;

public class ColorDragPoint : MonoBehaviour, IPointerDownHandler, IDragHandler
{
	public Vector3 point;

	void SetDragPoint(Vector3 p) { point = p; }

	public void OnPointerDown(PointerEventData eventData) { Drag(eventData.position); }
	void IDragHandler.OnDrag(PointerEventData eventData) { Drag(eventData.position); }

	void Drag(Vector2 pos)
	{
		Vector3[] c = new Vector3[4];
		((RectTransform)transform).GetWorldCorners(c);
		point = new Vector3(Mathf.Clamp01((pos.x - c[0].x) / (c[2].x - c[0].x)), Mathf.Clamp01((pos.y - c[0].y) / (c[2].y - c[0].y)), 0f);
		SendMessage("OnDrag", point, SendMessageOptions.DontRequireReceiver);
	}
}

public class ColorBox : MonoBehaviour
{
	public HSBColor color = new HSBColor(0f, 1f, 1f, 1f);

	void Start()
	{
		transform.parent.BroadcastMessage("SetColor", color, SendMessageOptions.DontRequireReceiver);
		Changed();
	}

	void SetHue(float h) { color.h = h; Changed(); }

	void OnDrag(Vector3 point)
	{
		color.s = point.x;
		color.b = point.y;
		Changed();
	}

	void Changed() { transform.parent.BroadcastMessage("OnColorChange", color, SendMessageOptions.DontRequireReceiver); }
}

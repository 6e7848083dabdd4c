/*
 * Relays hue in both directions: SetColor passes the hue on as a drag point's x, and OnDrag
 * broadcasts the point's x as SetHue to the parent and everything under it.
 */
using UnityEngine;

public class ColorHuePicker : MonoBehaviour
{
	//Sets the color from an external script.
	void SetColor(HSBColor color)
	{
		SendMessage("SetDragPoint", new Vector3(color.h, 0, 0));
	}

	//Drag from the script, use this to show the point Drag for our Hue Slider, and the Box UI.
	void OnDrag(Vector3 point)
	{
		transform.parent.BroadcastMessage("SetHue", point.x);
	}
}

/*
 * Tracks a 70 by 70 screen rectangle placed just above the object's renderer bounds, plus a
 * showGUI flag. Clicking the object sets the flag, and a left click outside both the rectangle and
 * the 2D collider clears it. The rectangle is computed once in Start, so it does not follow later
 * object or camera moves.
 */
using UnityEngine;

public class ObjectContextMenu : MonoBehaviour 
{
	public GUISkin skin;

	[HideInInspector]
	public Rect guiBoxRect;

	[HideInInspector]
	public bool showGUI;

	static int guiWidth = 70;
	static int guiHeight = 70;
	static float guiHeightAlignment = 10f;

	public void Start()
	{
		showGUI = false;

		getGUIBoxRect();
	}

	void Update()
	{
		if(showGUI && Input.GetMouseButtonDown(0))
		{
			// Input.mousePosition counts y from the bottom, while the GUI rectangle counts from
			// the top, so y is flipped before the test.
			if(!guiBoxRect.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, Input.mousePosition.z)) && !GetComponent<Collider2D>().OverlapPoint(UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition)))
			{
				showGUI = false;
			}
		}
	}

	// Summary: Determines the size and location of the gui box
	public void getGUIBoxRect()
	{
		Bounds bound = gameObject.GetComponent<Renderer>().bounds;

		Vector3 otl = (UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(bound.min.x, bound.max.y, 0)));
		Vector3 obr = (UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(bound.max.x, bound.min.y, 0)));

		Rect objBounds = new Rect(otl.x, otl.y, Mathf.Abs(obr.x - otl.x), Mathf.Abs(otl.y - obr.y));

		// Centers the box horizontally over the bounds using integer 35 for the half width. Its
		// top sits 70 plus 10 pixels above the bounds' top edge, in GUI coordinates.
		guiBoxRect = new Rect(objBounds.x + objBounds.width / 2 - guiWidth / 2, Screen.height - objBounds.y - guiHeight - guiHeightAlignment, guiWidth, guiHeight);
	}

	void OnMouseDown()
	{
		showGUI = true;
	}
}

/*
 * Lets a VisualVariable be dragged with the mouse while camera dragging is paused, and toggles its
 * get and set sliding panels on double-click.
 */
using UnityEngine;

public class VariableDragging : MonoBehaviour {

	private VisualVariable variable;	
	public SlideOpenClosed get;
	public SlideOpenClosed set;
	// Use this for initialization
	void Start () {
		// Falls back to the parent's VisualVariable when this object has none.
		variable = transform.GetComponent<VisualVariable>();
		if(variable == null)
		{
			variable = transform.parent.GetComponent<VisualVariable>();
		}
		if(variable.get != null)
		{
			get = variable.get.GetComponent<SlideOpenClosed>();
		}
		if(variable.set != null)
		{
			set = variable.set.GetComponent<SlideOpenClosed>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown()
	{
		variable.BeginDragging();
		// Camera dragging is suspended for the duration of the drag and resumed in OnMouseUp.
		Camera.main.GetComponent<CameraZoom>().StopDragging();
	}
	
	void OnMouseUp()
	{
		variable.StopDragging();
		Camera.main.GetComponent<CameraZoom>().StartDragging();
	}

	void OnMouseOver() 
	{
		if(InputExtensions.DoubleClicked())
		{
		DisplayGetSet();
		}
	}

	void DisplayGetSet()
	{
		if(get != null)
		{
			get.Toggle();
		}
		if(set != null)
		{
			set.Toggle();
		}
	}
}

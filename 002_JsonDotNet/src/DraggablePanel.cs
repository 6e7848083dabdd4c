/*
 * Lets the user drag a UI panel, or its parent, with the left mouse button. A press inside the
 * panel but outside every ignore area starts a drag. Each frame the panel is placed at its start
 * position plus the mouse offset since the press, and releasing the button ends the drag.
 */
using UnityEngine;

public class DraggablePanel : MonoBehaviour {

	public RectTransform[] ignoreAreas;

	private RectTransform rect;
	
	private Vector2 startPosMouse;
	private Vector2 startPosRect;

	public bool dragging;
	public bool moveParent;
	public bool worldSpaceCanvas;
	

	private Vector3 startPosition;
	
	private void Start(){
		rect = GetComponent<RectTransform>();

		// Remembered so ResetPosition can put the panel back.
		startPosition = this.transform.position;
	}
	
	private void Update(){
		if(Input.GetMouseButtonDown(0)){
			Vector2 pos = Input.mousePosition;
			if(worldSpaceCanvas) {
				// On a world-space canvas, the mouse point is turned into world coordinates before
				// both the hit test and the offset.
				pos = Camera.main.ScreenToWorldPoint(pos);
			}

			if(RectTransformUtility.RectangleContainsScreenPoint(rect, pos)){
				if(ignoreAreas != null)
				foreach(RectTransform a in ignoreAreas){
					if(RectTransformUtility.RectangleContainsScreenPoint(a, Input.mousePosition)){
						return;
					}
				}
				dragging = true;

				
				startPosMouse = pos;
				if(moveParent)
					startPosRect = rect.parent.position;
				else
					startPosRect = rect.position;
			}
		}
		
		if(dragging){
			Vector2 mousePos = VectorUtilities.XY(Input.mousePosition);
			if(this.worldSpaceCanvas) {
				mousePos = Camera.main.ScreenToWorldPoint(mousePos);
			}
			if(Input.GetMouseButtonUp(0)){
				dragging = false;
			}else if(moveParent){
				rect.parent.position = startPosRect + (mousePos - startPosMouse);

			}else {
				rect.position = startPosRect + (mousePos - startPosMouse);
			}
		}
		
	}

	public void DisableDragging() {
		this.dragging = false;
	}

	public void ResetPosition() {
		this.transform.position = this.startPosition;
	}
	
}

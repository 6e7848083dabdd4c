/*
 * On a left press, if any collider under the mouse belongs to an object named FurnitureHolder and
 * no drag is running, this starts the creator's drag. The creator must be this object's parent,
 * and the reference is static, so every instance shares the last creator found.
 */
using UnityEngine;

public class FurnitureCreatorHolder : MonoBehaviour 
{
	private static FurnitureCreator fc;

	void Start()
	{
		fc = transform.parent.gameObject.GetComponent<FurnitureCreator>();
	}
	
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) // The very first time change the misaligned of creatorItem position...
		{
			Vector3 tapPoint = Input.mousePosition;
			Vector2 rayPoint = Camera.main.ScreenToWorldPoint (tapPoint);

			Collider2D[] cols = Physics2D.OverlapPointAll(rayPoint);
			if (cols.Length > 0) {		
				// Check only for the furniture
				foreach (Collider2D col in cols) {
					if (col.gameObject.name == "FurnitureHolder") {							
						// Call to change the state (idle and moving) of the creator machine & updated book
						if (!(fc.isDragging)) { // If at idle state
							// Call to drag and throw out furniture
							fc.enterDragFurn ();
							break;
						}
					}
					
				}
			}
		}
	}
}

/*
 * Draws a row of inventory slots at the top right of the screen with IMGUI and lets the player
 * drag an item out with the left mouse button. On release the item is offered to the first hit 2D
 * collider whose object has a Droppable component, and it is removed when drop returns 0.
 * dragIndex links picking in Update to the drag icon in OnGUI, with -1 meaning nothing is dragged.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryScript : MonoBehaviour {
	public GUISkin inventorySkin;
	public Vector2 inventoryPos;
	public int blockWidth;
	public int borderWidth;
	public int marginWidth;
	public int blockNum;
	public int mouseIconWidth;

	private List<InventoryItem> itemList;
	private List<Rect> invitRectList;
	private int dragIndex = -1;

	// Use this for initialization
	void Start () {
		// setup test item
		int numTest = 4;
		Texture2D itemTexture = null;
		itemList = new List<InventoryItem>();
		for (int i = 0; i < numTest; i++) {
			InventoryItem invit = new InventoryItem("Apple " + i, itemTexture);
			itemList.Add(invit);
		}

		// setup display rect on button
		invitRectList = new List<Rect>();
		for (int i = 0; i < blockNum; i++) {
			// Slots advance by blockWidth minus borderWidth so neighbouring borders overlap, and
			// each icon is inset by border plus margin, e.g. blockWidth 50, border 2 and margin 3
			// put slot 1 at x 53, y 5 with size 40.
			Rect buttonRect = new Rect(i * (blockWidth - borderWidth) + borderWidth + marginWidth, borderWidth + marginWidth, blockWidth - (borderWidth + marginWidth) * 2, blockWidth - (borderWidth + marginWidth) * 2);
			invitRectList.Add(buttonRect);
		}

		// inventory at right top
		inventoryPos = new Vector2(Screen.width - blockNum * blockWidth, 3);
	}
	
	// Update is called once per frame
	void Update () {
		// pick
		if (Input.GetMouseButtonDown (0)) {
			// Slot rects are indexed by item index, so the item count must not exceed blockNum.
			for (int i = 0; i < itemList.Count; i++) {
				// GUI y axis is flipped
				Vector2 clickPos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
				if(new Rect(invitRectList[i].x + inventoryPos.x, invitRectList[i].y + inventoryPos.y, invitRectList[i].width, invitRectList[i].height).Contains(clickPos)) {
					dragIndex = i;
					break;
				}
			}
		} else if (Input.GetMouseButtonUp (0) && dragIndex >= 0) {
			Vector2 hit = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D[] hitList = Physics2D.OverlapPointAll(hit);
			if (hitList.Length > 0) {
				// drop on the first droppable hit
				foreach(Collider2D col in hitList) {
					GameObject hitCol = col.transform.gameObject;
					MonoBehaviour hitDA = hitCol.GetComponent<Droppable>() as MonoBehaviour;
					if (hitDA is Droppable) {
						Droppable hitDroppable = (Droppable)hitDA;
						int dropCode = hitDroppable.drop(itemList[dragIndex]);
						if (dropCode == 0) {
							removeItem (dragIndex);
						} else {
							print("Cannot drop item on " + hitDA.gameObject.name);
						}
						break;
					}
				}
			}
			// The drag ends on release whether or not a drop succeeded.
			dragIndex = -1;
		}
	}

	void OnGUI() {
		// draw drag
		if (dragIndex >= 0 && dragIndex < itemList.Count) {
			Rect iconRect = new Rect(Input.mousePosition.x - mouseIconWidth/2, Screen.height - (Input.mousePosition.y + mouseIconWidth/2), mouseIconWidth, mouseIconWidth);
			GUI.DrawTexture(iconRect, itemList[dragIndex].getImage());
		}

		// draw inventory
		GUI.BeginGroup (new Rect (inventoryPos.x, inventoryPos.y, blockWidth * blockNum, blockWidth));
		for (int i = 0; i < blockNum; i++) {
			GUI.Label(new Rect(i * (blockWidth - borderWidth), 0, blockWidth, blockWidth), string.Empty, inventorySkin.label);
		}
		for (int i = 0; i < itemList.Count; i++) {
			GUI.DrawTexture(invitRectList[i], itemList[i].getImage());
		}
		GUI.EndGroup ();
	}

	public void removeItem(int index) {
		itemList.RemoveAt(index);
	}

	public void addItem(int index) {

	}
}

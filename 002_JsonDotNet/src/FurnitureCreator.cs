/*
 * Runs the creator machine. A book block sets nextFurn to the name of one of the prefab fields,
 * Update spawns that prefab into FurnitureHolder, and a left press on the holder (through
 * FurnitureCreatorHolder) starts a drag that follows the mouse. On release, the item's grid cell
 * is computed, clamped inside the background margins and checked for overlap by SceneCreate. A
 * free spot adds the item to furnList with its origin indices; otherwise the item returns to the
 * machine. A drag calls moveOut on the machine and moveIn on the furniture book, and a drop does
 * the reverse.
 */
using UnityEngine;
using System.Collections.Generic;

public class FurnitureCreator : MonoBehaviour 
{
	/// <summary>
	/// Holds successfully dropped items; each item's listIndex is its position here at the moment
	/// it was added.
	/// </summary>
	public List<GameObject> furnList;
	public GameObject wMouse;
	public string creatorItemPath;

	/// <summary>
	/// Used as the name prefix for dropped items, followed by an underscore and their list index.
	/// </summary>
	[HideInInspector]public string newFurnName;
	
	/// <summary>
	/// These prefab fields are looked up by name through reflection, so nextFurn must match one of
	/// these field names exactly.
	/// </summary>
	public GameObject Window;
	public GameObject Door;
	public GameObject Chair;
	public GameObject Desk;

	/// <summary>
	/// These references are static, so all instances share them and each Start reassigns them.
	/// </summary>
	private static BookListMove furnitureBook;
	private static SceneCreate sc;

	private Animator animator;
	private GameObject creatorItem;
	/// <summary>
	/// Holds the field name of the item now in the machine; when nextFurn differs and no drag is
	/// running, the machine swaps items.
	/// </summary>
	private string currentFurn;

	[HideInInspector]public string nextFurn;
	private bool continueMove;

	[HideInInspector]public bool isDragging;
	private Vector3 dragBeginDiff;

	void Start () 
	{
		animator = GetComponent<Animator>();
		nextFurn = string.Empty;
		currentFurn = string.Empty;

		// set the antialiasing
		QualitySettings.antiAliasing = 4;
		isDragging = false;
		continueMove = false;
		furnitureBook = GameObject.Find("FurnitureBook").GetComponent<BookListMove>();
		sc = GameObject.Find ("StageControl").GetComponent<SceneCreate>();
		// The list starts empty at runtime, which discards any list assigned in the inspector.
		furnList = new List<GameObject> ();
	}

	void Update () 
	{
		updateAnimation ();

		// While dragging, the item's position is the mouse object's position plus the collider
		// half-extents, which puts the mouse near the item's lower-left corner. For example, a
		// mouse at (3, 2) with extents (0.5, 1) puts the item at (3.5, 3). Z stays unchanged.
		if (isDragging) 
		{
			// Move object
			Vector2 offset = Vector3.zero;
			Collider2D col = creatorItem.GetComponent<Collider2D>(); // width and height should be the same with renderer.
			if (col != null) 
			{
				Bounds b = col.bounds; // set initial local scale as 1
				offset = new Vector2(b.extents.x, b.extents.y);
			}

			creatorItem.transform.position = new Vector3 (wMouse.transform.position.x + offset.x, wMouse.transform.position.y + offset.y, creatorItem.transform.position.z);
		}
		
		// This runs only outside a drag, so a new pick from the book waits until the current item
		// is dropped.
		if (currentFurn != nextFurn && !isDragging) 
		{
			changeFurnInMachine(); // If click other object in updated book, current one will be deleted, and new a new one in machine.
		}
		
		// The item is parented to Scene before exitDragFurn runs, and exitDragFurn moves it back
		// under the holder if the drop is rejected.
		if (Input.GetMouseButtonUp (0) && isDragging) 
		{
			// Set the parent of creatorItem object
			creatorItem.transform.parent = GameObject.Find("Scene").transform; // Assign creator item to be the scene.
			exitDragFurn ();
		}
		
	}

	/// <summary>
	/// Uses the same handshake as BookListMove: isMoving is cleared once a Move state runs, and a
	/// queued move is replayed on reaching an idle state.
	/// </summary>
	private void updateAnimation()
	{
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		bool moving = animator.GetBool("isMoving");

		if (stateInfo.IsName("MoveIn") || stateInfo.IsName("MoveOut")) {
			if (moving) {
				animator.SetBool ("isMoving", false);
			}
		}

		if (stateInfo.IsName("IdleIn") || stateInfo.IsName("IdleOut")) {
			if (continueMove) {
				animator.SetBool("isMoving", true);
				continueMove = false;
			}
		}

	}


	private void changeFurnInMachine()
	{
		// Reads, through reflection, the public prefab field whose name equals nextFurn.
		GameObject furn = (GameObject)this.GetType().GetField(nextFurn).GetValue(this);

		// if the block is empty (such as clicking edges)
		if (furn == null) 
		{
			nextFurn = currentFurn;
			return;
		}

		// Block update
		if (currentFurn != string.Empty) 
		{
			// Delete every created items.
			GameObject[] items = GameObject.FindGameObjectsWithTag("CreatorItem");
			for(int i=0; i<items.Length; i++)
			{
				Object.Destroy(items[i]);
			}
		}
		
		// Create creator item
		creatorItem = Object.Instantiate (furn);
		creatorItem.transform.parent = GameObject.Find("FurnitureHolder").transform;
		creatorItem.transform.localPosition = new Vector3 (0, 0, furn.transform.position.z);
		creatorItem.tag = "CreatorItem";
		currentFurn = newFurnName = nextFurn;
	}


	public void moveIn()
	{
		// A request made while the opposite move is playing is queued in continueMove and replayed
		// by updateAnimation at the next idle state; in any other state the request does nothing.
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		if (stateInfo.IsName("IdleOut")) {
			animator.SetBool("isMoving", true);
		} 
		else if (stateInfo.IsName("MoveOut")) {
			continueMove = true;
		}
	}

	public void moveOut()
	{
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		if (stateInfo.IsName("IdleIn")) {
			animator.SetBool("isMoving", true);
		} 
		else if (stateInfo.IsName("MoveIn")) {
			continueMove = true;
		}
	}

	/// <summary>
	/// Starts dragging the machine's item, and returns at once when the machine is empty.
	/// </summary>
	public void enterDragFurn()
	{
		if (creatorItem == null) {
			return;
		}

		// Indicate that global state is isDragging
		isDragging = true;


		moveOut();
		furnitureBook.moveIn();

		// Set to drag mode
		Animator a = creatorItem.GetComponent<Animator>();
		// Setting isIdle to true switches the item's animator into its drag pose; a rejected drop
		// sets it back to false.
		a.SetBool("isIdle", true);
		// The item starts at the machine's x and y, takes its local z as its world z, and is then
		// unparented so it moves in world space.
		creatorItem.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, creatorItem.transform.localPosition.z);

		// Set the parent of creatorItem object
		creatorItem.transform.parent = null;

		// Set dragBeginDiff
		dragBeginDiff = creatorItem.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// Set dragWidthIndex, dragHeightIndex (using grid index mapping algorithm)
		Vector2 offset = new Vector2(creatorItem.transform.position.x - creatorItem.GetComponent<Renderer>().bounds.size.x/2.0f,
		                             creatorItem.transform.position.y - creatorItem.GetComponent<Renderer>().bounds.size.y/2.0f);

		// getGridIndex is given the lower-left corner of the item's renderer bounds as its origin.
		// The result is stored on the item and later subtracted from the drop index in
		// exitDragFurn.
		Vector2 indexAdjust = sc.getGridIndex(Input.mousePosition, offset);

		AdjustableObject ao = creatorItem.GetComponent<AdjustableObject>();
		ao.dragWidthIndex = (int)indexAdjust.x;
		ao.dragHeightIndex = (int)indexAdjust.y;

		
	}
	
	private void exitDragFurn()
	{
		// Indicate that global state is not isDragging
		isDragging = false;

		// Move the furniture book into screen.
		moveIn ();
		
		// Move the furniture list out of screen
		furnitureBook.moveOut();
		
		// Get offset
		AdjustableObject ao = creatorItem.GetComponent<AdjustableObject>();
		
		// The origin here is minus half the camera view on each axis. Subtracting the drag-start
		// index gives the item's own corner cell; for example, a mouse cell of (7, 4) minus a drag
		// index of (2, 1) gives (5, 3).
		Vector2 indexOffset = sc.getGridIndex(Input.mousePosition, new Vector2(-(sc.cameraViewWidth)/2.0f, -(sc.cameraViewHeight)/2.0f));

		float x = indexOffset.x;
		float y = indexOffset.y;
		
		// Calculate the location in scene
		Vector2 originIndex = new Vector2(x - ao.dragWidthIndex, y - ao.dragHeightIndex); // adjusted just in case of floating point.
		// Clamping happens before the overlap check, so an item dropped off the background is
		// pulled inside and tested at that clamped spot.
		Vector2 adjustedIndex = adjustIndexOutsideBg(originIndex, ao.widthBlockNum, ao.heightBlockNum);
		

		// The overlap check receives the clamped index as a Vector3 with z set to 0.
		bool notOverlap = sc.checkObjNotOverlap (adjustedIndex, creatorItem.GetComponent<AdjustableObject>());
		
		
		// On a rejected drop, the item goes back into the machine at the holder's origin. It keeps
		// its CreatorItem tag and stays current, so it can be dragged again.
		if (!notOverlap)
		{
			// If the object dropped outside furniture book, don't need to add it to furnList, and should not set its style.
			creatorItem.transform.parent = GameObject.Find("FurnitureHolder").transform;
			creatorItem.transform.localPosition = new Vector3 (0, 0, creatorItem.transform.position.z);
			
			// Set the initial style to the sprite
			Animator a = creatorItem.GetComponent<Animator>();
			a.SetBool("isIdle", false);
		}
		
		else 
		{
			// On an accepted drop, the Untagged tag stops the next swap from destroying the item.
			// Both the name and listIndex use the count before Add; for example, the third item
			// becomes newFurnName_2 with listIndex 2.
			creatorItem.tag = "Untagged";
			creatorItem.name = newFurnName + "_" + furnList.Count;

			// Set list index
			creatorItem.GetComponent<AdjustableObject>().listIndex = furnList.Count;


			furnList.Add(creatorItem);
			creatorItem.GetComponent<AdjustableObject>().originWidthIndex = (int)adjustedIndex.x;
			creatorItem.GetComponent<AdjustableObject>().originHeightIndex = (int)adjustedIndex.y;
			
			// Prepare for next block, clear momories of creatorItm and nextFurn.
			creatorItem = null;
			// Clearing both names empties the machine, and Update will not refill it until a new
			// block is clicked.
			nextFurn = string.Empty;
			currentFurn = string.Empty;
		}
	}

	/// <summary>
	/// Sets beginAdjust on every dropped item; DisableDraggable first removes destroyed entries
	/// through removeNullObj.
	/// </summary>
	public void EnableDraggable()
	{
		for (int i = 0; i < furnList.Count; i++) 
		{
			furnList[i].GetComponent<AdjustableObject>().beginAdjust = true;
		}
	}
	
	public void DisableDraggable()
	{
		removeNullObj ();
		
		for (int i = 0; i < furnList.Count; i++) 
		{
			furnList[i].GetComponent<AdjustableObject>().beginAdjust = false;
		}
	}
	
	/// <summary>
	/// Clamps each axis of the truncated index to the range from the margin to cut minus margin
	/// minus block count, so the item's whole span stays inside the background margins. For
	/// example, with widthCut 20, margin 2 and width 3, x 1 becomes 2, x 17 becomes 15, and x 6.7
	/// becomes 6.
	/// </summary>
	private Vector2 adjustIndexOutsideBg(Vector2 originIndex, int widthBlockNum, int heightBlockNum)
	{
		Vector2 adjustedIndex = new Vector2(0, 0);
		if ((int)originIndex.x < sc.bgWidthMargin) 
		{
			adjustedIndex.x = sc.bgWidthMargin;
		} 
		else if ((int)originIndex.x > sc.widthCut - sc.bgWidthMargin - widthBlockNum) 
		{
			adjustedIndex.x = sc.widthCut - sc.bgWidthMargin - widthBlockNum;
		} 
		else 
		{
			adjustedIndex.x = (int)originIndex.x;
		}
		
		if ((int)originIndex.y < sc.bgHeightMargin) 
		{
			adjustedIndex.y = sc.bgHeightMargin;
		} 
		else if ((int)originIndex.y > sc.heightCut - sc.bgHeightMargin - heightBlockNum) 
		{
			adjustedIndex.y = sc.heightCut - sc.bgHeightMargin - heightBlockNum;
		} 
		else 
		{
			adjustedIndex.y = (int)originIndex.y;
		}
		// Otherwise, don't need to adjust.
		
		// Return adjusted value
		return adjustedIndex;
	}
	
	/// <summary>
	/// Collects the indices of destroyed entries first, then removes them from the highest index
	/// down so that the earlier indices stay valid. Unity's == null comparison is also true for
	/// destroyed objects.
	/// </summary>
	private void removeNullObj ()
	{
		List<int> nullList = new List<int>();
		for (int i = 0; i < furnList.Count; i++) 
		{
			if (furnList[i] == null) 
			{
				nullList.Add(i);
			}
		}
		
		for (int i = nullList.Count-1; i >= 0; i--) 
		{
			furnList.RemoveAt(nullList[i]);
		}
	}
	
}

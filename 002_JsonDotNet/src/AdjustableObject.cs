/*
 * Makes a scene object selectable by mouse. A left click inside its collider, or inside its sprite
 * bounds when it has no collider, reports it to the book as the grabbed object; when two objects
 * overlap, the one with the smaller z wins. A right click inside it while nothing is grabbed hands
 * it to the settings panel and shows that panel; on an item of the creator machine it opens its
 * context menu. SetSize rescales it uniformly to fit given cell
 * bounds, and the furniture creator writes the grid index fields when the object is dragged and
 * dropped.
 */
using UnityEngine;

public class AdjustableObject : MonoBehaviour 
{
	// For selecting object
	private bool isDragging;
	public bool held = false;
	public bool inTube = false;

	public BookNavigation book;

	public GameObject wMouse;

	// For dragging
	public bool beginAdjust; // indicate whether dragging feature is enabled or not
	public int widthBlockNum;
	public int heightBlockNum;
	public int dragWidthIndex; // selected grid width index when dragging begins
	public int dragHeightIndex; // selected grid height index when dragging begins
	public int originWidthIndex; // adjusted grid width index when object is dropped (mouse button up)
	public int originHeightIndex; // adjusted grid height index when object is dropped (mouse button up)

	public int listIndex;

	public bool inBook;
	public bool placed;

	private CreatorContextMenu ccm;

	public VariableAssigner va;

	public bool canMove = true;


	void Start () 
	{
		// The object starts as held in the book with no list slot, and placedAlready clears those
		// flags at once for objects marked as placed. The panel search includes inactive children,
		// since the panel is only activated on a right click.
		inBook = true;
		held = true;
		listIndex = -1;
		wMouse = GameObject.Find("mouse");
		GameObject screenCanvas = GameObject.Find ("Screen Canvas");
		VariableAssigner[] vaArray = screenCanvas.GetComponentsInChildren<VariableAssigner> (true);
		if (vaArray.Length > 0)
		{
			va = vaArray [0];
		}
		isDragging = false;
		beginAdjust = false;
		ccm = GetComponent<CreatorContextMenu>();
		if(placed)
		{
			placedAlready();
		}

		if(book==null)
			book = GameControl.instance.bookNavigation;
	}

	public void placedAlready()
	{
		inBook= false;
		inTube = false;
		held = false;
	}

	public void ToggleCanMove()
	{
		canMove = !canMove;
	}

	// Called when user changes the cell size
	public void SetSize(Bounds b)
	{
		// With a BoxCollider2D, its unscaled size is used as is; otherwise the renderer's world
		// bounds are divided by the absolute lossy scale to undo the current scaling.
		Bounds scaleBounds;
		bool usesRendererBounds = false;

		if (gameObject.GetComponent<BoxCollider2D>() != null) {
			BoxCollider2D col = gameObject.GetComponent<BoxCollider2D>();
			scaleBounds = new Bounds(gameObject.transform.position, col.size);
		} else {
			scaleBounds = gameObject.GetComponent<Renderer>().bounds;
			usesRendererBounds = true;
		}

		Vector2 scaleBoundsSize = new Vector2(scaleBounds.extents.x, scaleBounds.extents.y);

		if (usesRendererBounds) {
			scaleBoundsSize = new Vector2 (scaleBounds.extents.x / Mathf.Abs (transform.lossyScale.x), scaleBounds.extents.y / Mathf.Abs (transform.lossyScale.y));
		}


		// Taking the smaller of the two extent ratios makes the object fit inside b without
		// distortion. For example, cell extents 2 by 1 against object extents 1 by 1 give a scale
		// of 1. The z scale is pinned to 0.001.
		float curScale = Mathf.Min (b.extents.x / scaleBoundsSize.x, b.extents.y / scaleBoundsSize.y);
		
		gameObject.transform.localScale = new Vector3 (curScale, curScale, 0.001f);


		if(book==null)
			book = GameControl.instance.bookNavigation;

	}
	
	void Update() 
	{
		// If the book is still unset, it falls back to the singleton on every frame.
		if (book == null) {
			book = BookNavigation.instance;
		}
		// Objects still in the book can never be grabbed with the left button.
		if (!inBook) {

			bool didGrab = false;
			// When canMove is false, grabbing is blocked, but the right-click menu still works.
			if (Input.GetMouseButtonDown (0) && canMove) {	
				Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Collider2D col = gameObject.transform.GetComponent<Collider2D>();
				if (col != null) {
					if (col.OverlapPoint(new Vector2(point.x, point.y))) {
							held = false;
							didGrab = true;
					}
				} else {
					//Got non-collider object
					SpriteRenderer spr = gameObject.transform.GetComponent<SpriteRenderer> ();
					if (spr != null) {
						Bounds b = spr.bounds;
						if (b.Contains (new Vector3 (point.x, point.y, gameObject.transform.position.z))) {
							held = false;
							didGrab = true;
						}
					}
				}

				if (didGrab) {
					if (book != null) {
						if (!book.grabbed) {
								book.GrabbedGO (gameObject, true);
						} else {
								if (book.grabbedGO != gameObject) {
									if (book.grabbedGO != null) {
										// If another object is already grabbed, this one takes
										// over only when its z is smaller. For example, if the
										// grabbed object is at z 2 and this one is at z 1, this
										// one wins.
										if (book.grabbedGO.transform.position.z > gameObject.transform.position.z) {
											//get order from position.
											book.GrabbedGO (gameObject, true);
										}
									}
								}
						}
					}
				}
			}
		}

		// The right click is checked even for tube items, but only while nothing is grabbed or on a
		// creator machine item. An object with neither a collider nor a sprite keeps empty default
		// bounds at the origin.
		if (Input.GetMouseButtonUp(1)) {
			if (ccm != null || !book.grabbed) {
				Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Collider2D col = gameObject.transform.GetComponent<Collider2D>();
				Bounds colB = new Bounds();
				if(col != null){
					colB = col.bounds;
				} else {
					//Got non-collider object
					SpriteRenderer spr = gameObject.transform.GetComponent<SpriteRenderer>();
					if(spr != null){
						colB = spr.bounds;
					}
				}

				if(colB.Contains(new Vector3(point.x, point.y, gameObject.transform.position.z))){
					//Open the context menu!
					if (ccm != null) {
						ccm.getGUIBoxRect();
						ccm.showGUI = true;
						GameObject.Find("StageControl").GetComponent<SceneCreate>().whichContextMenuOpen = gameObject;
						return;
					}
					va.owner = this.gameObject;
					va.gameObject.SetActive(true);
					return;
				}
			}
		}
	}
}

/*
 * Lets the user resize the background by dragging its left/right or top/bottom edge with the
 * mouse, and draws its own cursor that changes shape over an edge. Each frame, Update asks
 * getDragBgEdgeMode which edge the pointer is near. A left press there starts a drag, and while
 * the button is held the transform is scaled to follow the pointer. On release, snapToGrid rounds
 * the size to whole SceneCreate blocks and writes the margins back to SceneCreate, then
 * moveBottomGround places the "BottomGround" object under the new bottom edge. Start must find
 * "StageControl" and "BottomGround" first.
 */
using UnityEngine;

public class BGDrag : MonoBehaviour {

	/// <summary>
	/// Tolerance for edge hovering, measured as a fraction of half the screen: the pointer counts
	/// as on an edge within 0.05 of it.
	/// </summary>
	static float dragScaleInterval = 0.05f;

	// cursor
	public Texture2D cursorNormal, cursorLR, cursorTB;
	private Texture2D cursorImage;

	[HideInInspector]
	public int bgSizeWidth;//bg的大小必须要存，否则resize屏幕后饿设定会回到起始值，floateprecence's fault
	[HideInInspector]
	public int bgSizeHeight;


	// mode
	enum dragMode
	{
		/// <summary>
		/// dragNone is -1, so the test `currEdge &gt;= 0` in Update means "pointer is on an edge".
		/// </summary>
		dragNone = -1,
		dragWidth = 0,
		dragHeight = 1,
	}

	private dragMode mode;
	private static GameObject bottomGround;
	private static SceneCreate sc;
	/// <summary>
	/// The edge currently hovered, which picks the cursor image and its offset; mode is the edge
	/// being dragged.
	/// </summary>
	private dragMode enterEdge;
	/// <summary>
	/// Static and computed once in Start, so a later window resize leaves it unchanged.
	/// </summary>
	private static float screenRatio;

	// init
	void Start() {
		sc = GameObject.Find ("StageControl").GetComponent<SceneCreate> ();
		mode = dragMode.dragNone;
		enterEdge = dragMode.dragNone;
		screenRatio = (float)Screen.width/(float)Screen.height;

		// The system cursor is hidden because OnGUI draws cursorImage in its place.
		Cursor.visible = false;
		cursorImage = cursorNormal;
		bottomGround = GameObject.Find ("BottomGround");
		// Places the ground against the background's starting scale.
		moveBottomGround ();
	}

	// custom cursor
	void OnGUI() {
		Vector3 mousePos = Input.mousePosition;
		Rect pos;
		switch (enterEdge) {
		case dragMode.dragNone:
			// GUI y grows downward while Input.mousePosition y grows upward, hence the flip
			// through Screen.height; the normal cursor has its top-left at the pointer.
			pos = new Rect (mousePos.x, Screen.height - mousePos.y - 3f, cursorImage.width, cursorImage.height);
			break;
		case dragMode.dragWidth:
			// The resize cursors are centred on the pointer; the left-right image also gets small
			// fixed pixel offsets.
			pos = new Rect (mousePos.x - cursorImage.width / 2 + 7f, Screen.height - mousePos.y - cursorImage.height / 2 - 2f, cursorImage.width, cursorImage.height);
			break;
		default:
			pos = new Rect (mousePos.x - cursorImage.width / 2, Screen.height - mousePos.y - cursorImage.height / 2, cursorImage.width, cursorImage.height);
			break;
		}
		GUI.Label (pos, cursorImage);	
	}

	// update
	void Update () {
		// hover over images
		var currEdge = getDragBgEdgeMode ();
		// The cursor image is swapped only when the hovered edge changes.
		if (currEdge != enterEdge) {
			enterEdge = currEdge;
			if (currEdge == dragMode.dragWidth) {
				cursorImage = cursorLR;
			} else if(currEdge == dragMode.dragHeight){
				cursorImage = cursorTB;
			}else{
				cursorImage = cursorNormal;
			}
		}

		// not dragging
		if (mode == dragMode.dragNone) {
			if (Input.GetMouseButtonDown (0) && mode == dragMode.dragNone && currEdge >= 0) {
				mode = currEdge;
			}
		} else {
			// Snapping comes before moveBottomGround so the ground follows the snapped scale, not
			// the raw dragged one.
			if (Input.GetMouseButtonUp (0)) {  
				snapToGrid(mode);
				mode = dragMode.dragNone;
				moveBottomGround ();
			} else {
				//middle of camera view
				Vector3 center = new Vector3 (Screen.width / 2f, Screen.height / 2f, 0);
				if (mode == dragMode.dragWidth) {//width
					// Pointer distance from centre as a fraction of half the width, times
					// 2·aspect·orthographicSize, gives world width. Example: size 5, aspect 1.78,
					// pointer at 3/4 of the screen: 0.5·2·1.78 = 1.78, so scale 8.9, half of the
					// 17.8 view.
					float ratio = screenRatio * Mathf.Abs((Input.mousePosition.x - center.x) / center.x) * 2;
					transform.localScale = new Vector3(ratio * Camera.main.orthographicSize, transform.localScale.y, transform.localScale.z);
					// Texture tiling follows half the world width horizontally and stays 2
					// vertically.
					GetComponent<Renderer> ().material.mainTextureScale = new Vector2(transform.localScale.x * 0.5f, 2f);
				}
				if(mode == dragMode.dragHeight){//height
					// Same as width but without the aspect factor, since view height is
					// 2·orthographicSize.
					float ratio = Mathf.Abs((Input.mousePosition.y - center.y) / center.y) * 2;
					transform.localScale = new Vector3(transform.localScale.x, ratio * Camera.main.orthographicSize, transform.localScale.z);
				}
			}
		}
	}

	// snap to grid
	private void snapToGrid (dragMode mode) {
		// horizontal
		int gridIndex;
		if (mode == dragMode.dragWidth) {
			// The pointer's distance from world x = 0, doubled, gives a symmetric width, which is
			// then converted to blocks.
			float blockCount = Mathf.Abs (Camera.main.ScreenToWorldPoint (Input.mousePosition).x) *2 / sc.blockWidth;
			// Rounds to an even count: an even floor is kept and an odd floor is raised by one,
			// e.g. 4.7 → 4, 5.3 → 6, 3.0 → 4.
			gridIndex = (blockCount % 2d < 1d) ? (int)blockCount : (int)blockCount + 1;
			// Capped at widthCut; a release at the centre gives 0 blocks.
			gridIndex = (gridIndex > sc.widthCut) ? sc.widthCut : gridIndex;

			transform.localScale = new Vector3 (sc.blockWidth * gridIndex, transform.localScale.y, transform.localScale.z );
			bgSizeWidth = gridIndex;
			// Integer margin per side, e.g. widthCut 16 and width 10 give 3 blocks, which
			// SceneCreate.checkObjInBg uses.
			sc.bgWidthMargin = (sc.widthCut - bgSizeWidth) / 2;//bg的锁定
		} else {
			float blockCount = Mathf.Abs (Camera.main.ScreenToWorldPoint (Input.mousePosition).y) *2 / sc.blockHeight;
			gridIndex = (blockCount % 2d < 1d) ? (int)blockCount : (int)blockCount + 1;
			gridIndex = (gridIndex > sc.heightCut) ? sc.heightCut : gridIndex;
			transform.localScale = new Vector3 (transform.localScale.x, sc.blockHeight * gridIndex, transform.localScale.z);
			bgSizeHeight = gridIndex;
			sc.bgHeightMargin = (sc.heightCut - bgSizeHeight) / 2;
		}
	}

	private void moveBottomGround() {
		Vector3 original = bottomGround.transform.position;
		// Background centre y minus half its height minus half the ground's height puts the ground
		// flush below; lossyScale includes parent scaling.
		bottomGround.transform.position = new Vector3 (original.x, 
			transform.position.y - transform.lossyScale.y/2f - bottomGround.transform.lossyScale.y/2f, original.z);
	}

	// edges
	private dragMode getDragBgEdgeMode(){
		Vector3 center = new Vector3 (Screen.width / 2f, Screen.height / 2f, 0);
		// Background width as a fraction of the view width, which equals its edge's distance from
		// centre over half the screen, so it is comparable with mouseWidthRatio.
		float bgRatioWidth = transform.localScale.x / (2f * Camera.main.orthographicSize * screenRatio);
		float bgRatioHeight = transform.localScale.y / (2f * Camera.main.orthographicSize);

		float mouseWidthRatio = Mathf.Abs ((Input.mousePosition.x - center.x) / center.x);
		float mouseHeightRatio = Mathf.Abs ((Input.mousePosition.y - center.y) / center.y);
		// The width edge is tested first, so at a corner within both tolerances width wins; the
		// pointer must also lie within the background's height.
		if (Mathf.Abs (bgRatioWidth - mouseWidthRatio) < dragScaleInterval 
				&& mouseHeightRatio < Mathf.Abs(bgRatioHeight)) {
			return dragMode.dragWidth;
		} else if (Mathf.Abs (bgRatioHeight - mouseHeightRatio) < dragScaleInterval
				&& mouseWidthRatio < Mathf.Abs (bgRatioWidth)) {
			return dragMode.dragHeight;
		} else
			return dragMode.dragNone;
	}


}

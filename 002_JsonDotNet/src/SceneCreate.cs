/*
 * Holds the scene editor's grid state: the camera view split into widthCut × heightCut blocks,
 * plus the background margins in blocks that BGDrag updates. Stage methods move the furniture,
 * book and character panels in or out. Grid helpers turn screen points into block indices and test
 * placement against the margins and other furniture. OnGUI draws a custom cursor and, if showGrid
 * is set, the grid lines. Start finds its collaborators by object name.
 */
using UnityEngine;


public class SceneCreate : MonoBehaviour {

    // reference
    public FurnitureCreator fc;
    /// <summary>
    /// Static, so shared by every instance and reassigned by each Start.
    /// </summary>
    private static BookListMove furnitureBook;
    private static BookListMove characterList;
    private static BGDrag bgdrag;

	// cursor
	public Texture2D cursorNormal;

	// properties
	public int currCreatingStage;
	public bool showGrid;

	// grids
	[HideInInspector]
	public float cameraViewHeight, cameraViewWidth;
	[HideInInspector]
	public float blockWidth, blockHeight;
	public int widthCut, heightCut;
	public Material mat;

	// Custom GUI
	public GUISkin guiSkin;


	// Background
	[HideInInspector]
	public int bgWidthMargin;
	[HideInInspector]
	public int bgHeightMargin;

	[HideInInspector]// the gameobject of the current open context menu
	public GameObject whichContextMenuOpen;
	[HideInInspector]
	public bool guiWaitForNextFrame;
	// init
	void Start () {
        fc = GameObject.Find("FurnitureCreator").GetComponent<FurnitureCreator>();
        furnitureBook = GameObject.Find("FurnitureBook").GetComponent<BookListMove>();
        characterList = GameObject.Find("CharacterShelf").GetComponent<BookListMove>();
        bgdrag = GameObject.Find("Background").GetComponent<BGDrag>();

        Cursor.visible = false;
		currCreatingStage = 0;

        // camera height width and grid blocks
        cameraViewHeight = Camera.main.orthographicSize*2f;
		// View width is height times aspect, e.g. size 5 and aspect 16/9 give 10 × 17.78, and
		// widthCut 16 gives blocks ≈1.11 wide; widthCut and heightCut must be non-zero.
		cameraViewWidth = Camera.main.orthographicSize * 2f* Camera.main.aspect;
		blockWidth = cameraViewWidth / widthCut;
		blockHeight = cameraViewHeight / heightCut;

		GameObject bg = GameObject.Find ("Background");
		// Reads BGDrag's block size, which only snapToGrid sets, and halves the leftover with
		// integer division.
		bgWidthMargin = (widthCut - bgdrag.bgSizeWidth) / 2;
		bgHeightMargin = (heightCut - bgdrag.bgSizeHeight) / 2;
	}
    

    /// <summary>
    /// Stage 1 hides every panel and makes placed furniture draggable; CreateFurn uses stage 0 and
    /// CreateCharacter stage 2.
    /// </summary>
    public void AdjustPos(){
        currCreatingStage = 1;
        fc.moveOut();
        furnitureBook.moveOut();
        characterList.moveOut();
        fc.EnableDraggable();
    }

    public void CreateFurn(){
        currCreatingStage = 0;
        fc.moveIn();
        furnitureBook.moveIn();
        characterList.moveOut();
        fc.DisableDraggable();
    }

    public void CreateCharacter(){
        currCreatingStage = 2;
        characterList.moveIn();
        fc.moveOut();
        furnitureBook.moveOut();
        fc.DisableDraggable();
    }

    public void DisableAll(){
        fc.DisableDraggable();
        fc.moveOut();
        furnitureBook.moveOut();
        characterList.moveOut();
    }

	// ------------Grid Check Funtions--------------

	public Vector2 getGridIndex(Vector3 screenPos, Vector2 origin){
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint (screenPos);
		// Offset from origin in world units; the cast truncates toward zero, so -0.5 blocks also
		// gives index 0.
		var dif = new Vector2(worldPoint.x, worldPoint.y) - origin;
		int retX = (int)(dif.x / blockWidth);
		int retY = (int)(dif.y / blockHeight);
		return new Vector2(retX, retY);
	}

	//Check Whether a furniture is within Background
	public bool checkObjInBg(Vector2 originIndex, int objWidth, int objHeight){
		int x = (int)originIndex.x;
		int y = (int)originIndex.y;
        // Valid x runs from bgWidthMargin to widthCut − bgWidthMargin − objWidth, e.g. 3 to 13 −
        // width for widthCut 16 and margin 3.
        if (x < bgWidthMargin || y < bgHeightMargin) {
			return false;
		} 
		if (x + objWidth > (widthCut - bgWidthMargin) || y + objHeight > (heightCut - bgHeightMargin)) {
			return false;
		}
        return true;
	}

	public bool checkObjNotOverlap(Vector3 originIndex, AdjustableObject aoScript){
		// Only items at the same z are compared, and the object's own list index is skipped.
		for(int i = 0;i < fc.furnList.Count; i++){
			if (aoScript.listIndex != i) {
				if (aoScript.gameObject.transform.position.z == fc.furnList[i].transform.position.z) {
					int originX = fc.furnList[i].GetComponent<AdjustableObject>().originWidthIndex;
					int originY = fc.furnList[i].GetComponent<AdjustableObject>().originHeightIndex;
					int currX = (int)originIndex.x;
					int currY = (int)originIndex.y;
					int objWidth = fc.furnList[i].GetComponent<AdjustableObject>().widthBlockNum;
					int objHeight = fc.furnList[i].GetComponent<AdjustableObject>().heightBlockNum;
					int currObjWidth = aoScript.widthBlockNum;
					int currObjHeight = aoScript.heightBlockNum;
					// Overlap of half-open block ranges on both axes; items whose edges merely
					// touch do not intersect.
					if (originX + objWidth >currX && currX + currObjWidth > originX && originY + objHeight > currY && currY + currObjHeight > originY) {
						print ("Intersects!");
						return false;
					}
				}
			}
		}
		return true;
	}

	//--------------------drawing-------------
	// Custom cursor
	void OnGUI() {
		//custom mouse cursor
		Vector3 mousePos = Input.mousePosition;
		// GUI y runs downward, so mouse y is flipped against Screen.height.
		var pos = new Rect( mousePos.x, Screen.height - mousePos.y - 3f,
			cursorNormal.width, cursorNormal.height );
		GUI.Label( pos, cursorNormal );

		// dynamic grid drawing
		if (showGrid) {
			drawGrid ();
		}
	}

	private void drawGrid() {
		GL.PushMatrix();
		// The material pass must be set before GL.Begin for the lines to draw with it.
		mat.SetPass(0);
		// LoadOrtho makes coordinates run 0–1 across the screen, so i/widthCut is a screen
		// fraction; the loops start at 0, so no line is drawn at 1.
		GL.LoadOrtho();
		GL.Begin(GL.LINES);
		GL.Color(new Color (0f, 1f, 0.5f, 0.5f));

		for (int i = 0; i < widthCut; ++i) {
			GL.Vertex3((float)i/widthCut, 0, 0);
			GL.Vertex3((float)i/widthCut, 1, 0);
		}

		for (int i = 0; i < heightCut; ++i) {
			GL.Vertex3(0, (float)i/heightCut, 0);
			GL.Vertex3(1, (float)i/heightCut, 0);
		}

		GL.End();
		GL.PopMatrix();
	}

}

/*
 * Shows a small menu above this object when it is clicked. When the menu's button is pressed, it
 * asks the Player object's CharacterMoveScript to walk here and sit. Start fixes the menu
 * rectangle once from the renderer's screen bounds, Update hides the menu on clicks elsewhere, and
 * OnGUI draws it while showGui is set.
 */
using UnityEngine;

public class ChairScript : MonoBehaviour {
	GameObject ps;
	private static int guiWidth = 60;
	private static int guiHeight = 60;

	static Rect objRect;
	bool showGui;
	bool isClicking;
	Rect guiBoxRect;

	public GUIStyle gs;
	public Texture sitbtnTex;

	// Use this for initialization
	void Start () {
		ps = GameObject.Find ("Player");
		Bounds target = GetComponent<Renderer>().bounds;
		Vector3 t1 = Camera.main.WorldToScreenPoint(new Vector3(target.min.x, target.max.y, 0));
		Vector3 t2 = Camera.main.WorldToScreenPoint(new Vector3(target.max.x, target.min.y, 0));

		objRect = new Rect (t1.x, t1.y, Mathf.Abs (t2.x - t1.x), Mathf.Abs (t1.y - t2.y));
		// Centres the 60x60 box over the object and leaves a 5 pixel gap above its top edge; the y
		// is subtracted from Screen.height because GUI y grows downward while screen y grows
		// upward.
		guiBoxRect = new Rect(objRect.x + objRect.width / 2 - guiWidth / 2, Screen.height - objRect.y - guiHeight - 5, guiWidth, guiHeight);
		
		gs.normal.background = MakeTex(600, 1, new Color (1f, 1f, 1f, 0.9f));
	}
	
	// Update is called once per frame
	void Update () {
		// show&hide the context menu
		if (Input.GetMouseButtonDown (0)) {
			// isClicking is cleared at the end of each Update, so only a click that also hit this
			// object in the same frame keeps the menu open.
			if (!guiBoxRect.Contains (new Vector3 (Input.mousePosition.x, Screen.height - Input.mousePosition.y, Input.mousePosition.z)) 
			    && !isClicking) {
				showGui = false;
			}
		}
		if (Input.GetMouseButtonDown (1)) {
			showGui = false;
		}
		isClicking = false;
	}

	// To show the context menu;
	void OnMouseDown() {
		showGui = true;
		isClicking = true;
	}

	void OnGUI() {

		if (!showGui)
						return;

		GUI.Box (guiBoxRect, string.Empty, gs);

		// The sit button fills the top-left quarter of the box; the facing passed on is whether
		// the object's x scale is positive.
		if (GUI.Button (new Rect (guiBoxRect.x, guiBoxRect.y, guiBoxRect.width / 2, guiBoxRect.height / 2), sitbtnTex)) {
			if(ps != null)
				ps.GetComponent<CharacterMoveScript>().moveAndSit(transform.position.x + transform.localScale.x / 2, transform.localScale.x > 0);
			showGui = false;
		}

	}

	Texture2D MakeTex(int width, int height, Color col) {
		Color[] pix = new Color[width * height];
		
		for( int i = 0; i < pix.Length; i++ )
			pix[ i ] = col;
		
		Texture2D result = new Texture2D( width, height );
		result.SetPixels( pix );
		result.Apply();
		
		return result;
	}
}

/*
 * Shows an IMGUI context menu above this object, with a flip button that mirrors the object on x.
 * The box position comes from getGUIBoxRect. Each button, and any left press outside the box,
 * closes the menu and clears SceneCreate's record of the open menu; the buttons also set its
 * guiWaitForNextFrame flag.
 */
using UnityEngine;

public class CreatorContextMenu : MonoBehaviour 
{
	public GUISkin skin;
	public Rect guiBoxRect;

	[HideInInspector]public bool showGUI;
	private static SceneCreate sc;
	
	private string charName;

	/// <summary>
	/// The menu is a fixed 70 by 70 pixel box raised 10 pixels above the object's top edge.
	/// </summary>
	private static int guiWidth = 70;
	private static int guiHeight = 70;
	private static float guiHeightAlignment = 10.0f;
	
	void Start () 
	{
		showGUI = false;
		sc = GameObject.Find("StageControl").GetComponent<SceneCreate>();
	}
	
	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) {
			// Mouse y is flipped into GUI space, where y grows downward, before the box is tested.
			// A press outside the box clears the shared record only if that record points to this
			// menu.
			if (!guiBoxRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
				showGUI = false;
				if(sc.whichContextMenuOpen==this.gameObject){
					sc.whichContextMenuOpen = null;
				}
				//make sure we reset THE global, because we are closed.
				//and also this object was the opened context menu
			}
		}
	}
	
	void OnGUI () 
	{
		if (!showGUI) {
			return;
		}
		
		GUI.Box (guiBoxRect, string.Empty, skin.box);
		
		// Flip
		if (GUI.Button (new Rect (guiBoxRect.x, guiBoxRect.y, guiBoxRect.width / 2, guiBoxRect.height / 2), string.Empty, skin.customStyles [0])) 
		{
			showGUI = false;

			Vector3 origScale = gameObject.transform.localScale;
			// Negating the x scale mirrors the object horizontally, so flipping twice restores it.
			gameObject.transform.localScale = new Vector3(-origScale.x, origScale.y, origScale.z);

			sc.whichContextMenuOpen = null;
			sc.guiWaitForNextFrame = true;
			
		}
		
		// Copy
		if (GUI.Button (new Rect (guiBoxRect.x + guiBoxRect.width/ 2, guiBoxRect.y, guiBoxRect.width / 2, guiBoxRect.height / 2), string.Empty, skin.customStyles [1])) 
		{
			showGUI = false;
			
			sc.whichContextMenuOpen = null;
			sc.guiWaitForNextFrame = true;
			
		}
		
		// Paste
		if (GUI.Button (new Rect (guiBoxRect.x, guiBoxRect.y + guiBoxRect.height / 2, guiBoxRect.width / 2, guiBoxRect.height / 2), string.Empty, skin.customStyles [2])) 
		{
			showGUI = false;
			
			sc.whichContextMenuOpen = null;
			sc.guiWaitForNextFrame = true;
			
		}
	}
	
	public void getGUIBoxRect()
	{
		//needs to check if the gameObject is a Body part of a NPC, depending on that, get a differnt kind of bounds
		Bounds guiBounds;
		
		// When charName is set and the object's name starts with it, the child Body's renderer
		// bounds are used; otherwise the object's own renderer bounds are used.
		if(charName != null && gameObject.name.StartsWith(charName)){
			//We are messing with a player option! find the head component and work with that bound instead of any of the others!
			guiBounds = gameObject.transform.Find("Body").GetComponent<Renderer>().bounds;
		}else{
			//Get the bound of the objects graphical representation (Renderer)
			
			guiBounds = gameObject.GetComponent<Renderer>().bounds; //for map objects
			
		}
		
		// The top-left and bottom-right world corners are converted to screen pixels, with y
		// measured up from the bottom of the screen.
		Vector3 lowerLeft = Camera.main.WorldToScreenPoint(new Vector3(guiBounds.min.x, guiBounds.max.y, 0));
		Vector3 upperRight = Camera.main.WorldToScreenPoint(new Vector3(guiBounds.max.x, guiBounds.min.y, 0));
		
		// The box is centred horizontally on the object and, after y is flipped into GUI space,
		// its bottom sits 10 pixels above the object's top. For example, with the object's top at
		// screen y 500 on a 1080-pixel screen, the box's GUI y is 1080 - 500 - 70 - 10 = 500.
		Rect boundsRect = new Rect(lowerLeft.x, lowerLeft.y, Mathf.Abs(upperRight.x - lowerLeft.x), Mathf.Abs(lowerLeft.y-upperRight.y));
		//start of contextMMneu's box
		this.guiBoxRect = new Rect (boundsRect.x + boundsRect.width/2 - guiWidth/2, Screen.height - boundsRect.y - guiHeight - guiHeightAlignment,
		                      guiWidth, guiHeight);
	}
}

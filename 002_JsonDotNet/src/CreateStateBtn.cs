/*
 * Either public method arms the component; while armed, a small texture follows the cursor, and
 * releasing the left mouse button creates a sticker of the given type at the mouse's world
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateStateBtn : MonoBehaviour {
	bool isMiniSticker;
	public bool connectOnCreate;

	public Texture minimouseTex;
	public float miniWidth = 40;
	public float miniHeight = 40;

	public GameObject type;

	void Update () {
		if (isMiniSticker)
		{
			IteratorUtilities.sm.selectedSomething = true;
			// OnMouseUp or OnMouseUpAsButton doesn't work
			if (Input.GetMouseButtonUp (0))
			{
				isMiniSticker = false;
				Debug.Log (connectOnCreate);
				Vector3 pos = getMousePos (0);
				ScriptorControl.instance.stickerManager.createSticker (pos, type, connectOnCreate);
				IteratorUtilities.sm.selectedSomething = false;
				// The flag is reset after each creation, so it applies to one sticker only.
				connectOnCreate = false;

			}
		}
	}

	void OnGUI()
	{
		if (isMiniSticker)
		{
			// GUI coordinates grow downward, so the screen y is flipped.
			Vector2 mouseDown = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);

			GUI.DrawTexture (new Rect (mouseDown.x - miniWidth / 2, mouseDown.y - 5, miniWidth, miniHeight), minimouseTex);
		}
	}

	public void mouseDown()
	{
		isMiniSticker = true;
	}

	Vector3 getMousePos (float z)
	{
		Vector3 vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Depth is replaced by the argument, which is 0 here.
		return new Vector3 (vec.x, vec.y, z);
	}

	public void CreateState ()
	{
		isMiniSticker = true;
	}
}

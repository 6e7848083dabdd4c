/*
 * Draws the podium's context menu. Its button walks the player to the podium's x and marks the
 * player as behind it.
 */
using UnityEngine;

public class PodiumMenu : ObjectContextMenu {
	GameObject player;
	// Use this for initialization
	new void Start () {
		base.Start ();
		player = GameObject.Find ("Player");
	}

	void OnGUI() {		
		if (!showGUI)
						return;
		
		GUI.Box (guiBoxRect, string.Empty, skin.box);
		// The button is inset 15% on each side, filling the middle 70% of the box.
		if (GUI.Button (new Rect (guiBoxRect.x + guiBoxRect.width * 0.15f, guiBoxRect.y + guiBoxRect.height * 0.15f, guiBoxRect.width * 0.7f, guiBoxRect.height * 0.7f), string.Empty, skin.customStyles[0])) {
			showGUI = false;
			player.GetComponent<CharacterMoveScript>().moveToTarget(transform.position.x);
			gameObject.GetComponent<Podium>().isPlayerBackpodium = true;
		}
		
	}

}

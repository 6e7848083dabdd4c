/*
 * Scripted sprite display: Start shows "transparent" if that resource exists, playAction shows the
 * sprite named by its first parameter, and detection reports true once any action has played.
 */
using System.Collections.Generic;

public class CustomImagePD : DetectableAndPlayable
{
	bool actionComplete;
	UnityEngine.SpriteRenderer rend;

	// Use this for initialization
	void Start () {
		actionComplete = false;

		rend = GetComponent<UnityEngine.SpriteRenderer> ();
		if (GameControl.instance.resources.Has ("transparent")) {
			rend.sprite = GameControl.instance.resources.GetSprite ("transparent");
		}

	}

	public override void Update(){
	}

	public override void playAction(int actionIndex, List<string> pList){
		// Requires at least one parameter; an unknown name leaves the sprite unchanged.
		string imageName = pList [0];
		if (GameControl.instance.resources.Has (imageName)) {
			rend.sprite = GameControl.instance.resources.GetSprite (imageName);
		}
		// Set even when the sprite was not found, so detection still passes.
		actionComplete = true;
	}

	public override void runSetupAction()
	{
	}

	public override bool runDetection(int detectionIndex) {
		return actionComplete;
	}
}

/*
 * A scene unit kept in the transition catalog; generateScene does nothing.
 */
using UnityEngine;

public class TransitionSceneUnit: SceneUnit {
	
	public override void generateScene() {
		
	}
}

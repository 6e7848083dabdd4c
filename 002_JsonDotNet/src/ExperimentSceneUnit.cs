/*
 * A scene unit kept in the experiment catalog; generateScene does nothing.
 */
using UnityEngine;

public class ExperimentSceneUnit: SceneUnit {
	
	public override void generateScene() {
		
	}
}

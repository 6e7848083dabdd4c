/*
 * A scene unit kept in the personal-space catalog; generateScene does nothing.
 */
using UnityEngine;

public class PSSceneUnit: SceneUnit {

	public override void generateScene() {

	}
}

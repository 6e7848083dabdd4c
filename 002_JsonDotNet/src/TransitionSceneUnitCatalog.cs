/*
 * A lazily created single shared catalog of transition units, filled by
 * ExperimentCircleReader.readExperiment and searched by environment type.
 */
using UnityEngine;

public class TransitionSceneUnitCatalog: SceneUnitCatalog {

	private static TransitionSceneUnitCatalog transitionSceneUnitCatalog;

	
	public static TransitionSceneUnitCatalog getInstance() {
		if (transitionSceneUnitCatalog == null) {
			transitionSceneUnitCatalog = new TransitionSceneUnitCatalog();
		}
		return transitionSceneUnitCatalog;
	}
	
	
}

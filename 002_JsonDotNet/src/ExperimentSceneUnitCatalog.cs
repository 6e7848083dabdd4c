/*
 * A lazily created single shared catalog of experiment units, filled by
 * ExperimentCircleReader.readExperiment and searched by SceneGeneratorCallBack.
 */
using UnityEngine;

public class ExperimentSceneUnitCatalog: SceneUnitCatalog {

	private static ExperimentSceneUnitCatalog experimentSceneUnitCatalog;

	public static ExperimentSceneUnitCatalog getInstance() {
		if (experimentSceneUnitCatalog == null) {
			experimentSceneUnitCatalog = new ExperimentSceneUnitCatalog();
		}
		return experimentSceneUnitCatalog;
	}

	
}

/*
 * A lazily created single shared catalog of personal-space units, filled by PSSceneReader.readPs
 * and searched by name.
 */
using UnityEngine;

public class PSSceneUnitCatalog: SceneUnitCatalog {

	private static PSSceneUnitCatalog psSceneUnitCatalog;
	
	public static PSSceneUnitCatalog getInstance() {
		if (psSceneUnitCatalog == null) {
			psSceneUnitCatalog = new PSSceneUnitCatalog();
		}
		return psSceneUnitCatalog;
	}


}

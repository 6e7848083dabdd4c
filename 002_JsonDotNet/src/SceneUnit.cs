/*
 * Base for a placeable group of PrefabObjects with a name, an environment type and the position
 * where it was last placed. ExperimentSceneUnit, PSSceneUnit and TransitionSceneUnit leave
 * generateScene empty. SceneGeneratorCallBack does the placing by iterating ObjectList.
 */
using UnityEngine;
using System.Collections;

public abstract class SceneUnit {
	private string sceneUnitName;

	private Vector3 poz;
	
	private EnvironmentType sceneUnitEnvironmentType;

	//a list of prefab objects in the current scene unit.
	private ArrayList objectList;

	public enum EnvironmentType {
		water = 0,
		forest = 1,
		city = 2,
		medieval = 3
	};

	public SceneUnit() {
		objectList = new ArrayList ();
	}

	public string SceneUnitName {
		get {
			return this.sceneUnitName;
		}
		set {
			this.sceneUnitName = value;
		}
	}

	public Vector3 Poz {
		get {
			return this.poz;
		}
		set {
			this.poz = value;
		}
	}

	public EnvironmentType SceneUnitEnvironmentType {
		get {
			return this.sceneUnitEnvironmentType;
		}
		set {
			this.sceneUnitEnvironmentType = value;
		}
	}

	public ArrayList ObjectList {
		get {
			return this.objectList;
		}
		set {
			this.objectList = value;
		}
	}

	public abstract void generateScene();

	/// <summary>
	/// Appends in call order and keeps duplicates.
	/// </summary>
	public void add(PrefabObject po) {
		objectList.Add (po);
	}
}

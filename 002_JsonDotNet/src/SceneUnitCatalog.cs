/*
 * Base for the catalogs. It keeps units in insertion order and finds them by name or by
 * environment type.
 */
using UnityEngine;
using System.Collections;

public class SceneUnitCatalog {
	private ArrayList sceneUnitList;
	
	public SceneUnitCatalog() {
		sceneUnitList = new ArrayList ();
	}
	
	public ArrayList SceneUnitList {
		get {
			return this.sceneUnitList;
		}
		set {
			this.sceneUnitList = value;
		}
	}

	public void AddSceneUnit(SceneUnit su) {
		sceneUnitList.Add (su);
	}

	/// <summary>
	/// Returns the first unit whose name matches, or null if none does.
	/// </summary>
	public SceneUnit getSceneUnitByName(string name) {
		foreach (SceneUnit su in sceneUnitList) {
			if(su.SceneUnitName == name){
				return su;
			}
		}
		return null;
	}


	/// <summary>
	/// Builds a new list on each call, in insertion order, which may be empty. Each match also logs
	/// its first prefab object.
	/// </summary>
	public ArrayList getSceneByType(SceneUnit.EnvironmentType type) {
		ArrayList list = new ArrayList ();
		foreach (SceneUnit su in sceneUnitList) {
			if(su.SceneUnitEnvironmentType == type) {
				if(su.ObjectList.Count > 0)
					Debug.Log(su.ObjectList[0]);
				list.Add(su);
			}
		}
		return list;
	}
}

/*
 * A lazily created shared list of placed scene units, ordered left to right, that
 * SceneGeneratorCallBack checks to avoid filling a position twice. Once 9999 units are held,
 * adding at one end first drops the unit at the far end.
 */
using UnityEngine;
using System.Collections;

public class ScenePool {
	private static int POOL_CAPABILITY = 9999;
	
	private static ScenePool scenePool;

	private ArrayList sceneUnitList;
	
	public ScenePool() {
		sceneUnitList = new ArrayList ();
	}

	public static ScenePool getInstance() {
		if (scenePool == null) {
			scenePool = new ScenePool();
		}
		return scenePool;
	}
	
	public ArrayList SceneUnitList {
		get {
			return this.sceneUnitList;
		}
		set {
			this.sceneUnitList = value;
		}
	}

	/// <summary>
	/// Vector3.Equals compares components exactly, so a match needs the identical computed
	/// position.
	/// </summary>
	public bool isSceneUnitExist(Vector3 v) {
		foreach (SceneUnit su in sceneUnitList) {
			if (su.Poz.Equals(v)) {
				return true;				
			}
		}
		return false;
	}

	public void AddToRight(SceneUnit su) {
		if (sceneUnitList.Count >= POOL_CAPABILITY) {
			sceneUnitList.RemoveAt(0);
		}
		sceneUnitList.Add (su);
	}

	public void AddToLeft(SceneUnit su) {
		if(sceneUnitList.Count >= POOL_CAPABILITY) {
			sceneUnitList.RemoveAt(sceneUnitList.Count-1);
		}
		sceneUnitList.Insert(0, su);
	}
}

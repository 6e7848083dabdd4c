/*
 * A lazily created shared list of personal-space units, ordered left to right, with a lookup by
 * exact position. Once 9999 units are held, adding at one end first drops the unit at the far end.
 */
using UnityEngine;
using System.Collections;

public class PSScenePool {
	private static int POOL_CAPABILITY = 9999;

	private static PSScenePool psScenePool;

	private ArrayList psSceneUnitList;

	public PSScenePool() {
		psSceneUnitList = new ArrayList ();
	}
	
	public static PSScenePool getInstance() {
		if (psScenePool == null) {
			psScenePool = new PSScenePool();
		}
		return psScenePool;
	}
	
	public ArrayList PSSceneUnitList {
		get {
			return this.psSceneUnitList;
		}
		set {
			this.psSceneUnitList = value;
		}
	}
	
	/// <summary>
	/// Vector3.Equals compares components exactly, so callers must pass a position computed the
	/// same way as the stored one.
	/// </summary>
	public bool isSceneUnitExist(Vector3 v) {
		foreach (SceneUnit su in psSceneUnitList) {
			if (su.Poz.Equals(v)) {
				return true;				
			}
		}
		return false;
	}
	
	public void AddToRight(SceneUnit su) {
		if (psSceneUnitList.Count >= POOL_CAPABILITY) {
			psSceneUnitList.RemoveAt(0);
		}
		psSceneUnitList.Add (su);
	}
	
	public void AddToLeft(SceneUnit su) {
		if(psSceneUnitList.Count >= POOL_CAPABILITY) {
			psSceneUnitList.RemoveAt(psSceneUnitList.Count-1);
		}
		psSceneUnitList.Insert(0, su);
	}
}

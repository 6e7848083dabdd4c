/*
 * Places scene units in the world and records them in the shared ScenePool. Awake fills the
 * catalogs and empties the pool. Each generate method skips a position already in the pool.
 * Otherwise it instantiates every PrefabObject of the chosen unit, shifted by the target x, sets
 * the unit's Poz and adds the unit at the right or left end of the pool.
 */
using UnityEngine;
using System.Collections;

public class SceneGeneratorCallBack : MonoBehaviour {
	
	// indicator of whether this gameobject has created a brand new scene unit
	[HideInInspector]
	public bool isGenerateNewUnit;

	[HideInInspector]
	public ScenePool scenePool;

	// Use this for initialization
	void Awake () {
		initiateExperimentCircle ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void initiateExperimentCircle() {
		ExperimentCircleReader.readExperiment ();
		scenePool = ScenePool.getInstance();
		// The pool is a static singleton, so clearing it here lets positions from an earlier load
		// be filled again.
		scenePool.SceneUnitList.Clear ();
	}

	
	public void generateNewTransition(Vector3 poz, SceneUnit.EnvironmentType environmentType, bool generateRight) {
		if (!scenePool.isSceneUnitExist (poz)) {
			ArrayList list = TransitionSceneUnitCatalog.getInstance ().getSceneByType (environmentType);
			SceneUnit su = (SceneUnit)list [0];
			if (su != null) {
				foreach (PrefabObject po in su.ObjectList) {
					if(po != null) {
						po.instantiatePrefab (new Vector3 (poz.x, 0f, 0f));
					}
				}
			}			
			su.Poz = poz;
			if (generateRight) {
				scenePool.AddToRight(su);
			}
			else {
				scenePool.AddToLeft(su);
			}
		}
	}
	
	public void generateNewExperiment(Vector3 poz, SceneUnit.EnvironmentType environmentType, bool generateRight) {
		if (!ScenePool.getInstance ().isSceneUnitExist (poz)) {
			ArrayList list = ExperimentSceneUnitCatalog.getInstance().getSceneByType(environmentType);
			// With int arguments Random.Range excludes the upper bound. For water, with two units,
			// r is 0 or 1.
			int r = Random.Range(0, list.Count);
			Debug.Log(r);
			SceneUnit su = (SceneUnit)list[r];
			Debug.Log(su.ObjectList.Count);
			if(su != null) {
				if(su.ObjectList.Count > 0)
					Debug.Log(su.ObjectList[0]);
				foreach(PrefabObject po in su.ObjectList) {
					po.instantiatePrefab(new Vector3(poz.x, 0f, 0f));
				}
			}
			su.Poz = poz;
			if(generateRight) {
				scenePool.AddToRight(su);
			}
			else {
				scenePool.AddToLeft(su);
			}
		}
	}

	public void generateNewExperiment(Vector3 poz, string experimentName, bool generateRight) {
		if (!scenePool.isSceneUnitExist (poz)) {
			// The name is looked up in the personal-space catalog. An unknown name places nothing
			// and leaves the pool unchanged.
			SceneUnit su = PSSceneUnitCatalog.getInstance().getSceneUnitByName(experimentName);
			if(su != null) {
				foreach(PrefabObject po in su.ObjectList) {
					po.instantiatePrefab(new Vector3(poz.x, 0f, 0f));
				}
				su.Poz = poz;
				if(generateRight) {
					scenePool.AddToRight(su);
				}
				else {
					scenePool.AddToLeft(su);
				}
			}
		}
	}
}

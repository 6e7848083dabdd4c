/*
 * Instantiates one copy of every prefab in the shared HubSceneUnit's object list at a given x,
 * when HubSceneGenerator requests a new slice.
 */
using UnityEngine;

public class HubSceneGeratorCallback : MonoBehaviour {
	private string bridgePath;
	private string billboardPath;
	private string fountainPath;
	private string newsboardPath;
	private string babershopPath;
	private string storePath;

	private string applicationDatapath;
	private string backGroundPath;

	private HubSceneUnit hubSceneUnit;

	// Use this for initialization
	void Start () {
		// The first getInstance call also fills the unit's object list through HubSceneReader.
		hubSceneUnit=HubSceneUnit.getInstance();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void generateNewUnit(Vector3 poz){
		foreach(PrefabObject po in hubSceneUnit.ObjectList){
			// Only poz.x is passed on, with y and z given as 0.
			po.instantiatePrefab(new Vector3(poz.x,0,0));
		}
	}

	public void destoryUnit(Vector3 poz){
	}
}

/*
 * Holds a name, a prefab resource path and a position relative to its scene unit, and places a
 * copy of the prefab on request.
 */
using UnityEngine;


public class PrefabObject : MonoBehaviour {
	private string name;
	
	private string path;
	

	// position, scale, rotation
	private Vector3 poz;
	

	private GameObject prefabGameObject;


	// Constructor
	public PrefabObject(string name, string path, Vector3 poz) {
		this.poz = poz;		
		this.name = name;		
		this.path = path;
	}
	
	public string Name {
		get {
			return this.name;
		}
		set {
			this.name = value;
		}
	}
	

	public string Path {
		get {
			return this.path;
		}
		set {
			this.path = value;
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

	public GameObject PrefabGameObject {
		get {
			return this.prefabGameObject;
		}
		set {
			this.prefabGameObject = value;
		}
	}
	
	public void instantiatePrefab(Vector3 offset) {
		// The offset is added to the stored position. SceneGeneratorCallBack passes (unit x, 0,
		// 0), so the Counter at (4.156, -1.14, 2) in a unit at x = 16 lands at (20.156, -1.14, 2).
		GameObject go = GameObject.Instantiate (Resources.Load (path)) as GameObject;
		go.transform.position = poz + offset;
	}

}

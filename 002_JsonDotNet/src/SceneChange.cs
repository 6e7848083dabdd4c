using UnityEngine;

public class SceneChange : MonoBehaviour {
	public void LoadLevel (string levelName) {
		Application.LoadLevel(levelName);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

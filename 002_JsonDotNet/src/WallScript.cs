using UnityEngine;

public class WallScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float multiScale = (float)Screen.width / Screen.height;
		transform.localScale = new Vector3(Camera.main.orthographicSize * 2 * multiScale, Camera.main.orthographicSize * 2, 0.01f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

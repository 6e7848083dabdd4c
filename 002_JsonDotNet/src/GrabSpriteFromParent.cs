/*
 * Copies the parent's Image sprite onto this object's Image once at start. Later changes to the
 * parent's sprite are not followed.
 */
using UnityEngine;

public class GrabSpriteFromParent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.GetComponent<UnityEngine.UI.Image>().sprite = transform.parent.GetComponent<UnityEngine.UI.Image>().sprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

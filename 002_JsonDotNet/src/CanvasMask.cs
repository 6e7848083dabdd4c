/*
 * On every physics step, resizes and moves this object so it spans the camera's full height and
 * the same share of the view's width that ScriptorPanel takes of the screen's pixel width, placed
 * against the view's left side.
 */
using UnityEngine;

public class CanvasMask : MonoBehaviour {
	
	void FixedUpdate () {
		RectTransform scriptorRect = GameObject.Find ("ScriptorPanel").GetComponent <RectTransform>();
		float cameraWidth = Camera.main.orthographicSize * 2 * Camera.main.aspect;
		transform.localScale = new Vector3 (scriptorRect.sizeDelta.x / Camera.main.pixelWidth * cameraWidth, Camera.main.orthographicSize * 2, transform.localScale.z);
		transform.position = new Vector3 (-0.5f * (cameraWidth - transform.localScale.x) + Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z);
	}
}

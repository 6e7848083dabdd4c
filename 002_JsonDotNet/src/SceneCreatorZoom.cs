/*
 * Zooms the main orthographic camera with the mouse wheel each frame: scrolling down enlarges the
 * view up to maxSize, scrolling up shrinks it down to minSize. Each step is zoomRate times
 * deltaTime, so zoomRate 10 at 60 fps changes the size by about 0.17 per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneCreatorZoom : MonoBehaviour
{
    public float maxSize;
    public float minSize;
    public float zoomRate;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
        if (Input.GetAxis ("Mouse ScrollWheel") < 0)  {
            Camera.main.orthographicSize += zoomRate * Time.deltaTime;
            // Clamping after the change keeps the size within the limit even when a step
            // overshoots.
            Camera.main.orthographicSize = Mathf.Min (maxSize, Camera.main.orthographicSize);
        }
        if (Input.GetAxis ("Mouse ScrollWheel") > 0) {
            Camera.main.orthographicSize -= zoomRate * Time.deltaTime;
            Camera.main.orthographicSize = Mathf.Max (minSize,Camera.main.orthographicSize);
        }
	}
}

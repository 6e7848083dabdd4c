/*
 * After startFade, each frame moves the Image's alpha toward 1 in black. The step is fadespeed
 * times timer, and timer is set only after fadeColor runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mask : MonoBehaviour {
    private GameObject imageMask;
    private Image image;
    private float timer;

    public float fadespeed;

    private bool isStart;

	// Use this for initialization
	void Start () {
        image = GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
	    if(isStart)
        {
            fadeColor();
            timer = Time.deltaTime;
        }
	}
    public void startFade()
    {
        isStart = true;
    }

    private void fadeColor()
    {
        image.color = new Color(0, 0, 0, Mathf.Lerp(image.color.a, 1, fadespeed * timer));
    }
}

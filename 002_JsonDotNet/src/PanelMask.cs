/*
 * From Start on, darkens the Image on the scene object named ImageMask toward opaque black every
 * frame. Alpha is lerped by fadespeed times delta time, and the current value is printed first.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMask : MonoBehaviour {
    private GameObject imageMask;
    private Image image;
    public float fadespeed = 1; 
	// Use this for initialization
	void Start ()
    {
        imageMask = GameObject.Find("ImageMask");
        image = imageMask.GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        fadeColor();
    }
    private void fadeColor()
    {
        print(image.color.a);
        image.color = new Color(0, 0, 0, Mathf.Lerp(image.color.a, 1, fadespeed * Time.deltaTime));
    }
}

/*
 * Shows an error text that stays fully visible for waitTime seconds and then fades to transparent
 * over fadeTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrorMessage : MonoBehaviour {
    public float waitTime;
    public float fadeTime;

    private bool displaying;
    private float startTime;
    private Text text;
    private Color startColor;
    public Color endColor;
    // Use this for initialization
    void Start () {
        text = transform.GetComponent<Text>();
        startColor = text.color;
        // endColor is always derived here as the start colour with zero alpha, and the text starts
        // hidden.
        endColor = startColor;
        endColor.a = 0;
        text.color = endColor;

    }
	
	// Update is called once per frame
	void Update () {
        if (displaying && startTime + waitTime < Time.time)
        {
            if(startTime + waitTime + fadeTime > Time.time)
            {
                // The fraction equals (now − startTime − waitTime) / fadeTime and runs from 0 to
                // 1. With waitTime 2, fadeTime 1 and the error shown at 10 s, the text is half
                // faded at 12.5 s.
                text.color = Color.Lerp(startColor,endColor,((startTime+waitTime-Time.time)/ -fadeTime));
            } else
            {
                text.color = endColor;
                displaying = false;
            }
        }
    }

    public void ShowError(string error)
    {
        text.text = error;
        // Each new error restarts the wait and restores full colour, even in the middle of a fade.
        startTime = Time.time;
        text.color = startColor;
        displaying = true;
    }
}

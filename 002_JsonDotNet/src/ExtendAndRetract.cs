/*
 * Slides a UI panel's width between a collapsed and an extended size over a set time. Extend and
 * Retract record a start time and a target width, and Update interpolates sizeDelta.x toward it.
 */
using UnityEngine;

public class ExtendAndRetract : MonoBehaviour {

    public bool extended;
    public bool debug;
    public bool started;
    public float startWidth;
    public float endWidth;
    public float time;

    private float startTime;
    private float finishWidth;
    private float beginningWidth;



    void Start () {
        startTime = 0;
        started = false;
        // The width at start becomes the retract target, replacing any value set in the inspector.
        startWidth = transform.GetComponent<RectTransform>().sizeDelta.x;
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time < startTime + time && Time.time > startTime && started)
        {
            // Linear interpolation: going from 100 to 300 with a time of 0.5 s, the width is 200
            // at 0.25 s.
            transform.GetComponent<RectTransform>().sizeDelta = new Vector3(Mathf.Lerp(beginningWidth, finishWidth, (Time.time - startTime) / time), transform.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            if (Time.time > startTime + time && started)
            {
                // Once the time is up, the width is set to the exact target on every frame.
                transform.GetComponent<RectTransform>().sizeDelta = new Vector3(finishWidth, transform.GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        if(debug)
        {
            Debug.Log(transform.GetComponent<RectTransform>().sizeDelta.x);
        }
	}


    public void Extend()
    {
        startTime = Time.time;
        finishWidth = endWidth;
        // Starting from the current width lets a reversal midway continue from where the panel is.
        beginningWidth = transform.GetComponent<RectTransform>().rect.width;
        extended = true;
        started = true;
    }

    public void Retract()
    {
        finishWidth = startWidth;
        beginningWidth = transform.GetComponent<RectTransform>().rect.width;
        startTime = Time.time;
        extended = false;
        started = true;
    }

    public void Toggle()
    {
        if (extended)
        {
            Retract();
        }
        else
        {
            Extend();
        }
    }
}

/*
 * Detects a left double click: a second press within 0.3 seconds and under 5 pixels of the first.
 * The flag set in Update is cleared in LateUpdate, so DoubleClicked returns true only during the
 * frame the second click lands. A pending first click expires once the interval passes. Start
 * publishes the component through the static instance.
 */
using UnityEngine;


public class MouseExtensions : MonoBehaviour {

    //this is double-clicking functionality...
    bool clickedOnce = false;

    public static MouseExtensions instance;

    bool doubleClicked = false;

    float startTime;

    Vector2 firstClickPosition;
    float timeBetweenClicks = .3f;
    float maxDistance = 5;
    
    // Use this for initialization
    void Start() {
        instance = this;
    }

    // Update is called once per frame
    void Update() {

        if (Input.GetMouseButtonDown(0))
        {
            if (!clickedOnce)
            {
                clickedOnce = true;

                startTime = Time.time;
                firstClickPosition = Input.mousePosition;
            }
            else
            {
                Vector2 secClickPos = Input.mousePosition;

                float curDist = Vector2.Distance(firstClickPosition, secClickPos);

                if ((Time.time - startTime) < timeBetweenClicks && curDist < maxDistance) {
                    doubleClicked = true;
                }
                clickedOnce = false;
            }
        }

        if (clickedOnce && (Time.time - startTime) > timeBetweenClicks)
        {
            clickedOnce = false;
        }

    }

    void LateUpdate()
    {
        doubleClicked = false;
    }

    public bool DoubleClicked()
    {
        return doubleClicked;
    }
}

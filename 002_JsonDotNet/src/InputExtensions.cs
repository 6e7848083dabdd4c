/*
 * Detects a left-button double click within one second. The state is static and shared by all
 * callers, so DoubleClicked needs to be called once every frame to see each button press.
 */
using UnityEngine;

public static class InputExtensions{

    static private bool clickedOnce = false;
    static float lastClickTime = 0;

    public static bool DoubleClicked()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (clickedOnce)
            {
                // A second press within one second counts as a double click and clears the state,
                // so a third press starts a new pair.
                if (Time.time - lastClickTime < 1.0f)
                {
                    clickedOnce = false;
                    return true;
                }
            }
            else
            {
                lastClickTime = Time.time;
                clickedOnce = true;

            }
        }

        // Once a second passes without a second press, the first press is forgotten.
        if(Time.time - lastClickTime > 1.0f)
        {
            clickedOnce = false;
        }

        return false;
    }
}

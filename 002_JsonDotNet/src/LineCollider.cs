/*
 * Treats two mouse-ups on the line's collider within half a second as a double click and
 * disconnects the parent Line.
 */
using UnityEngine;

public class LineCollider : MonoBehaviour
{

    private float doubleClickStart = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseUp()
    {
        if ((Time.time - doubleClickStart) < .5f)
        {
            OnDoubleClick();
            // Resetting to -1 keeps a third quick click from counting again.
            doubleClickStart = -1.0f;
        }
        else
        {
            doubleClickStart = Time.time;
        }


    }

    void OnDoubleClick()
    {
        transform.parent.GetComponent<Line>().disconnect();
    }
}

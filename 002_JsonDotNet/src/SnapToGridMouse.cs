/*
 * Moves this object to the mouse's world position each physics step at a fixed depth. When
 * snapping is on and a grid is set, x and y go to the nearest lines under the grid's "GridX" and
 * "GridY" children.
 */
using UnityEngine;

public class SnapToGridMouse : MonoBehaviour
{
    float z;
    public GameObject grid;
    bool snap;

    void Start()
    {
        snap = false;
        z = -0.21f;
    }

    void Update()
    {

    }

    public void Snapping(bool b)
    {
        snap = b;
    }

    void FixedUpdate()
    {
        // Converting to Vector2 drops the camera-derived z, so depth always comes from z.
        Vector2 screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (snap && grid != null)
        {
            transform.position = snapToGrid(new Vector3(screenPos.x, screenPos.y, z));
        }
        else
        {
            transform.position = new Vector3(screenPos.x, screenPos.y, z);
        }
    }

    void decreaseZ()
    {
        // Each call moves the depth 0.0011 closer to the camera side, from a start of -0.21.
        z -= 0.0011f;
    }


    Vector3 snapToGrid(Vector3 pos) 
    {
        Vector2 diff = new Vector2(999, 999);
        Vector3 newPos = Vector3.zero;

        Transform gridX = grid.transform.Find("GridX");
        Transform gridY = grid.transform.Find("GridY");

        foreach(Transform g in gridX)
        {
            float distance = Mathf.Abs(pos.x - g.position.x);
            if (distance < diff.x)
            {
                newPos.x = g.position.x;
                diff.x = distance;
            }
        }

        foreach (Transform g in gridY)
        {
            float distance = Mathf.Abs(pos.y - g.position.y);
            if (distance < diff.y)
            {
                newPos.y = g.position.y;
                diff.y = distance;
            }
        }

        newPos.z = pos.z;

        return newPos;
    }

}

/*
 * Keeps a screen-space UI element over a fixed world point. SaveWorldPosition converts the
 * element's current screen position to world coordinates and turns tracking on. Each physics step
 * then maps that point back to screen space and scales the element by 3 over the camera's
 * orthographic size.
 */
using UnityEngine;

public class UIWorldLinker : MonoBehaviour {
    public Vector3 worldPosition;
    public Vector3 passedPosition;
    public bool useSaved;

    void Awake()
    {
    }

    void FixedUpdate()
    {
        if (useSaved)
        {
            SetToWorldPosition();
        }
    }

    public void SaveWorldPosition()
    {
        worldPosition = Camera.main.ScreenToWorldPoint(transform.position);
        useSaved = true;
    }

    void SetToWorldPosition()
    {
        transform.position = Camera.main.WorldToScreenPoint(worldPosition);
        // An orthographic size of 6 gives a scale of 0.5, so the element shrinks as the camera
        // zooms out.
        transform.localScale = new Vector3(3 / Camera.main.orthographicSize, 3 / Camera.main.orthographicSize, 3 / Camera.main.orthographicSize);
    }
}

/*
 * Shows a tooltip panel after a hover delay and places it beside or under a target UI element.
 * Start caches the child Text and deactivates the object, so each later activation runs OnEnable,
 * which hides the image and text and restarts the timer; Update reveals them once delay seconds
 * have passed. SetText and WipeText change the cached text, and MovePanel picks a side before a
 * Move method sets anchors, pivot and position.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipManager : MonoBehaviour
{
    public float delay = 1.0f;       //In seconds
    private float startTime;
    private Text tooltipText;
    private GameObject tooltipChild;
    public bool below = false;

    void Start()
    {
        tooltipChild = transform.GetChild(0).gameObject;
        tooltipText = tooltipChild.GetComponent<Text>();
        // Starts inactive; showing the tooltip means activating the object, which triggers
        // OnEnable.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // E.g. enabled at 10.0 s with delay 1.0, the image and text appear on the first frame
        // after 11.0 s.
        if (Time.time > startTime + delay)
        {
            transform.GetComponent<Image>().enabled = true;
            transform.GetComponentInChildren<Text>().enabled = true;
        }
    }

    public void SetText(Text input)
    {
        tooltipText.text = input.text;
    }

    public void WipeText()
    {
        tooltipText.text = string.Empty;
    }

    public void OnEnable()
    {
        transform.GetComponent<Image>().enabled = false;
        transform.GetComponentInChildren<Text>().enabled = false;
        startTime = Time.time;
    }

    public void MovePanel(GameObject go)
    {
        int screenWidth = Screen.width;
        Vector3 screenPos = go.GetComponent<Transform>().position;
        if (!below)
        {
            // Integer halving picks a side, e.g. a width of 1920 gives 960: targets at or left of
            // it get the tooltip on their right, others on their left. below overrides both and
            // puts it underneath.
            if (screenPos.x <= screenWidth / 2)
            {
                MoveRight(go);
            }
            else
            {
                MoveLeft(go);
            }
        }
        else
        {
            MoveDown(go);
        }
    }

    public void MoveRight(GameObject go)
    {
        // anchors
        RectTransform tooltipBoxTransform = GetComponent<RectTransform>();
        // Anchor and pivot x of 0 make the position refer to the tooltip's left edge, placed width
        // units right of the target, e.g. target x 100 and width 200 give 300.
        Vector2 newMin = new Vector2(0, tooltipBoxTransform.anchorMin.y);
        Vector2 newMax = new Vector2(0, tooltipBoxTransform.anchorMax.y);
        Vector2 newPivot = new Vector2(0, tooltipBoxTransform.pivot.y);
        tooltipBoxTransform.anchorMin = newMin;
        tooltipBoxTransform.anchorMax = newMax;
        tooltipBoxTransform.pivot = newPivot;

        // position
        Vector3 pos = go.GetComponent<Transform>().position;
        float width = go.GetComponent<RectTransform>().rect.width;
        float height = go.GetComponent<RectTransform>().rect.height;
        GetComponent<RectTransform>().position = new Vector3(pos.x + width,
            pos.y, pos.z);
    }

    public void MoveDown(GameObject go)
    {
        // anchors
        RectTransform tooltipBoxTransform = GetComponent<RectTransform>();
        // Anchor and pivot x of 1 make the position refer to the tooltip's right edge, aligned
        // with the target's x and moved down by the target's height.
        Vector2 newMin = new Vector2(1, tooltipBoxTransform.anchorMin.y);
        Vector2 newMax = new Vector2(1, tooltipBoxTransform.anchorMax.y);
        Vector2 newPivot = new Vector2(1, tooltipBoxTransform.pivot.y);
        tooltipBoxTransform.anchorMin = newMin;
        tooltipBoxTransform.anchorMax = newMax;
        tooltipBoxTransform.pivot = newPivot;


        // position
        Vector3 pos = go.GetComponent<Transform>().position;
        float width = go.GetComponent<RectTransform>().rect.width;
        float height = go.GetComponent<RectTransform>().rect.height;
        GetComponent<RectTransform>().position = new Vector3(pos.x,
            pos.y - height, pos.z);
    }

    public void MoveLeft(GameObject go)
    {
        // anchors
        RectTransform tooltipBoxTransform = GetComponent<RectTransform>();
        // Pivot x of 1 puts the tooltip's right edge width units left of the target's position.
        Vector2 newMin = new Vector2(1, tooltipBoxTransform.anchorMin.y);
        Vector2 newMax = new Vector2(1, tooltipBoxTransform.anchorMax.y);
        Vector2 newPivot = new Vector2(1, tooltipBoxTransform.pivot.y);
        tooltipBoxTransform.anchorMin = newMin;
        tooltipBoxTransform.anchorMax = newMax;
        tooltipBoxTransform.pivot = newPivot;

        // position
        Vector3 pos = go.GetComponent<Transform>().position;
        float width = go.GetComponent<RectTransform>().rect.width;
        float height = go.GetComponent<RectTransform>().rect.height;
        GetComponent<RectTransform>().position = new Vector3(pos.x - width,
            pos.y, pos.z);
    }


}

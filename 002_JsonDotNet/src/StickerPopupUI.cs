/*
 * Handles clicks on a sticker's popup: a mouse-down records the parent sticker's grab offset and,
 * the first time, adds focus margins around the parent and this popup. While isDragging is set,
 * LateUpdate moves the parent sticker to follow the mouse, keeping its z, and any left mouse-up
 * clears the flag.
 */
using UnityEngine;

public class StickerPopupUI : MonoBehaviour
{
    private Vector3 dragBeginDiff;       // Value that is added to the mouse position to get the center
    private bool isDragging = false;
    public bool showMargin = false;
    StickerManager sm;

    // Use this for initialization
    void Start()
    {
        sm = GameObject.Find("StickerManager").GetComponent<StickerManager>();
    }

    void LateUpdate()
    {
        if (isDragging == true) // Drag the sticker
        {
            Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);   // Dragging positing determine
            transform.parent.transform.position = new Vector3(mp.x + dragBeginDiff.x, mp.y + dragBeginDiff.y, transform.parent.transform.position.z);
        }

        if (Input.GetMouseButtonUp(0))  // OnDrop or MouseUp
        {
            this.isDragging = false;
        }
    }

    private void OnMouseDown()
    {
        dragBeginDiff = transform.parent.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // FOCUS on the words
        if (showMargin == false)
        {
            // The StickerManager's disableOnFocus runs before this sticker's margins are created
            // and it is added to onFocusStickers.
            sm.disableOnFocus();
            transform.parent.GetComponent<DraggableSticker>().showMargin = true;
            GameObject focusMargin = Instantiate(sm.marginPref);
            focusMargin.name = "Margin";
            focusMargin.transform.parent = transform.parent;
            focusMargin.transform.localPosition = new Vector3(0, 0, 1);

            // showMargin stops later clicks from creating more margins.
            showMargin = true;

            GameObject popupMargin = Instantiate(sm.popupMarginPref);
            popupMargin.name = "PopupMargin";
            popupMargin.transform.parent = this.transform;
            popupMargin.transform.localPosition = new Vector3(0, 0, 1);
            popupMargin.transform.localScale = new Vector3(3.1f, 3.1f, .01f);
            Debug.Log("Created Popup");

            sm.onFocusStickers.Add(transform.parent.gameObject);
        }
    }
}

/*
 * Creates the head sticker's default action node, targeting Timer_0 with one parameter, and
 * assigns it to the DraggableSticker one frame later; MoveCameraToHead asks CameraZoom to move to
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StickerHeadStatic : MonoBehaviour
{
    [HideInInspector] public ActionStateNode state;

    // Start is called before the first frame update
    void Start()
    {
        state = new ActionStateNode();
        state.index = 0;
        state.actionTarget = "Timer_0";
        state.pList.Add("0");
        state.actionName = string.Empty;

        StartCoroutine("setHeadState");
    }

    IEnumerator setHeadState()
    {
        yield return 0;
        this.gameObject.GetComponent<DraggableSticker>().state = this.state;
    }

    public void MoveCameraToHead()
    {
        Camera cam = Camera.main;
        CameraZoom camCode = cam.GetComponent<CameraZoom>();
        camCode.MoveToObject(this.gameObject);
    }
}

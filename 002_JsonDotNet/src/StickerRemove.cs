/*
 * On click, deletes the DraggableSticker object found from this one by
 * GetComponentInClosestParent, through the StickerManager.
 */
using UnityEngine;

public class StickerRemove : MonoBehaviour
{

    void OnMouseDown()
    {
        GameObject stickerToRemove = transform.GetComponentInClosestParent<DraggableSticker>().gameObject;
        GameObject.Find("StickerManager").GetComponent<StickerManager>().deleteSticker(stickerToRemove);
    }


}

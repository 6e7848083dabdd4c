using UnityEngine;

public class StickerHead_Depre : MonoBehaviour
{
    public Sprite headSprite;
    public Sprite unheadSprite;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {

        setHead();
    }

    public void setHead()
    {
        StickerManager sm = GameObject.Find("StickerManager").GetComponent<StickerManager>();
        if (sm.headSticker != null)
        {
            // Changing previous head sticker to sprite
            sm.headSticker.transform.Find("HeadMark").gameObject.GetComponent<SpriteRenderer>().sprite = unheadSprite;
        }

        // Changing current head sticker to head sprite
        this.gameObject.GetComponent<SpriteRenderer>().sprite = headSprite;

        // Let StickerManager know its the new head
        sm.headSticker = transform.parent.gameObject;
    }
}

using UnityEngine;

public class ChoiceStickerPanel : MonoBehaviour
{

    GameObject content;

    // Use this for initialization
    void Start()
    {

    }
}

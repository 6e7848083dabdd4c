using UnityEngine;

public class HideStickerUI : MonoBehaviour
{

    public Animator stickerUIAnim;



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
        stickerUIAnim.SetBool("isShowing?", false);
    }
}

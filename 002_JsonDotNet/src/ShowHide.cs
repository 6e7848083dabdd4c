/*
 * Reads the Animator's "isHidden" bool every frame, and ToggleMenu sets it to the opposite value.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {

    Animator anim;

    bool isHidden;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        isHidden = anim.GetBool("isHidden");
    }

    public void ToggleMenu()
    {
        anim.SetBool("isHidden", !isHidden);
    }
}

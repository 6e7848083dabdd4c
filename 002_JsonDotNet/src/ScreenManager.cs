/*
 * Picks one of four consequence animations on screenContent's Animator from whether there was a
 * flood and whether the person acted. It flags actionComplete once the playing state runs through,
 * then resets the "Consequence" parameter to 0. SetCondition clears the flag before choosing, so a
 * caller can wait for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenManager : MonoBehaviour {

    public GameObject screenContent;

    Animator screenAnim;
    int animState;

    [HideInInspector]
    public bool isFlood;
    [HideInInspector]
    public bool hasActed;

    [HideInInspector]
    public bool actionComplete;

	// Use this for initialization
	void Start () {

        actionComplete = false;
        screenAnim = screenContent.GetComponent<Animator>();
        animState = screenAnim.GetInteger("Consequence");
	}
	
	// Update is called once per frame
	void Update () {

        // Layer 0 is checked every frame; a normalizedTime of 1 or more means the current state
        // has played through once.
        if (screenAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            actionComplete = true;
            SetAnimation(0);
        }

	}

    //action being if the conched person acted on the crisis
    public void SetCondition(bool action, bool flood) 
    {
        actionComplete = false;
        isFlood = flood;
        hasActed = action;

        FindAnim();
    }

    void FindAnim()
    {
        // Flood and acted gives 4, flood alone 3, acted alone 2, neither 1; these four cases cover
        // every combination.
        if (isFlood && hasActed)
        {
            SetAnimation(4);
        }
        else if (isFlood && !hasActed)
        {
            SetAnimation(3);
        }
        else if (!isFlood && hasActed)
        {
            SetAnimation(2);
        }
        else if (!isFlood && !hasActed)
        {
            SetAnimation(1);
        }
        else
        {
            SetAnimation(0);
        }

    }
    
    void SetAnimation(int animIndex)
    {
        screenAnim.SetInteger("Consequence", animIndex);
    }

}

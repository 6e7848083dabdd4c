/*
 * Plays a door's open animation when the player presses E while overlapping it in x, or after the
 * player walks to it following a click on the door. Once the animator reaches OpenIdle, the scene
 * named by scenelevel is loaded.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {
    private Animator animator;
    private bool isOpen;
    public string scenelevel;
    private GameObject player;

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
        isOpen = false;
        player = GameObject.Find("Player").gameObject;
    }
	
	// Update is called once per frame
	void Update () {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("DoorClose") || stateInfo.IsName("DoorOpen")) {
            // isChanging is cleared once a transition state is entered so the same change is not
            // triggered again.
            animator.SetBool("isChanging", false);
        }
        if (stateInfo.IsName("OpenIdle") && !isOpen) {
            // isOpen flips on the first frame in OpenIdle, so the scene load is requested once per
            // opening.
            isOpen = !isOpen;
            UtilityFunction.loadScene(scenelevel);
        }
        if (stateInfo.IsName("CloseIdle") && isOpen) {
            isOpen = !isOpen;
        }
    }

    void FixedUpdate()
    {
        if (Input.GetKey("e"))
        {
            if (UtilityFunction.overlapPlayer(player.GetComponent<Collider2D>().bounds.min.x, player.GetComponent<Collider2D>().bounds.max.x, GetComponent<Collider2D>().bounds.min.x, GetComponent<Collider2D>().bounds.max.x))
            {
                animator.SetBool("isChanging", true);
            }
        }
    }

    void OnMouseDown()
    {
        GameObject.Find("Player").GetComponent<CharacterMoveScript>().moveToTarget(transform.position.x);
        // This callback replaces any earlier one on the player's mover.
        GameObject.Find("Player").GetComponent<CharacterMoveScript>().addNewCallBack(new ReachTargetCallback(loadPSIndoor));
    }

    void loadPSIndoor()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        animator.SetBool("isChanging", true);
    }
}

/*
 * Toggles a door animation on each left mouse release anywhere on screen and tracks whether the
 * door is open from the animator state. The parent's y is set to highY while the door is open and
 * idle, otherwise to lowY.
 */
using UnityEngine;

public class OldDoorScript : MonoBehaviour {
    private Animator animator;
    private bool isOpen;
    static float lowY = -2.6f;
    static float highY;

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
        isOpen = false;
    }
	
	// Update is called once per frame
	void Update () {
        Transform door = transform.parent;
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (Input.GetMouseButtonUp(0)) {
            animator.SetBool("isChanging", true);
        }

        if (isOpen && stateInfo.IsName("Idle")) {
            door.transform.position = new Vector3(door.transform.position.x, highY, door.transform.position.z);
        } else {
            door.transform.position = new Vector3(door.transform.position.x, lowY, door.transform.position.z);
        }

        // isOpen flips when the close or open state is entered and is mirrored to the animator,
        // and clearing isChanging makes one release cause one change.
        if (stateInfo.IsName("DoorClose") && isOpen) {
            animator.SetBool("isChanging", false);
            isOpen = !isOpen;
            animator.SetBool("isOpen", isOpen);
        } else if (stateInfo.IsName("DoorOpen") && !isOpen) {
            animator.SetBool("isChanging", false);
            isOpen = !isOpen;
            animator.SetBool("isOpen", isOpen);
        }
    }
}

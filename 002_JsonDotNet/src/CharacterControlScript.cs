/*
 * Turns a right mouse click into a walk target for the CharacterMoveScript on the same object,
 * standing the character up first. deactivate and activate switch this input off and on, and no
 * click is read while the mover is chasing a detect target.
 */
using UnityEngine;

public class CharacterControlScript : MonoBehaviour {
    private bool isOnKeyMoving;

    private CharacterMoveScript cms;

    bool isActive = true;

    // Use this for initialization
    void Start () {
        cms = gameObject.GetComponent<CharacterMoveScript>();
    }
	
	// Update is called once per frame
	void Update () {
        // Skipping input during a detect move keeps a click from replacing the chase with a new
        // target.
        if (!isActive || cms.isOnDetectMoving) {
            return;
        }

        // init
        isOnKeyMoving = false;

        // handle mouse right click
        if (Input.GetMouseButtonDown(1)) {
            cms.isOnTargetMoving = true;
            // goSit is cleared so the click cancels any pending sit at the end of an earlier walk.
            standUp();
            
            float targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            cms.moveToTarget(targetPos);
        }
    }

    void standUp() {
        cms.goSit = false;
        if (cms.isSit) {
            cms.standUp();
        }
    }

    public void deactivate() {
        cms.animator.SetBool("isMoving", false);
        isActive = false;
    }

    public void activate() {
        isActive = true;
    }
}

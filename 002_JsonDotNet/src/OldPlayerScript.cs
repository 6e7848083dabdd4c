/*
 * Moves a player left and right with A and D or toward a right-click point, keeping it inside the
 * width of the object tagged BottomGround, and can walk to a bench spot and sit. Sitting is driven
 * by the animator: swapSit requests a change, and isSit follows the IdleSit and IdleStand states.
 * Any new move cancels a pending sit and stands the player up.
 */
using UnityEngine;

public class OldPlayerScript : MonoBehaviour {
    private bool faceRight = true;
    private float targetingPoint;
    private bool isOnMouseMoving;
    private bool isSit;
    private bool goSit;
    private bool sitToRight;
    private GameObject bottomGround;
    private Animator animator;
    /// <summary>
    /// This is in units per second, so each frame moves maxSpeed times Time.deltaTime.
    /// </summary>
    static float maxSpeed = 3.0f;

    // Use this for initialization
    void Start () {
        bottomGround = GameObject.FindGameObjectsWithTag("BottomGround")[0];
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // isSit flips only when the animator reaches the opposite idle state, and clearing swapSit
        // makes the switch happen once.
        if ((stateInfo.IsName("IdleSit") && !isSit) || (stateInfo.IsName("IdleStand") && isSit)) {
            isSit = !isSit;
            animator.SetBool("swapSit", false);
        }
        if (Input.GetKey("a")) {
            moveLeft();
            isOnMouseMoving = false;
            goSit = false;
            if (isSit) {
                standUp();
            }
        }
        
        if (Input.GetKey("d")) {
            moveRight();
            isOnMouseMoving = false;
            goSit = false;
            if (isSit) {
                standUp();
            }
        }

        Vector3 playerPos = transform.position;
        if (Input.GetMouseButtonDown(1)) {
            // Mouse move only
            isOnMouseMoving = true;
            goSit = false;
            if (isSit) {
                standUp();
            }

            // translate mouse xy to player xy
            Vector3 showPos = Camera.main.WorldToScreenPoint(playerPos);
            showPos.x = Input.mousePosition.x;
            targetingPoint = Camera.main.ScreenToWorldPoint(showPos).x;
        }

        if (isOnMouseMoving) {
            // The edge tests compare against plus or minus half the ground's localScale.x around
            // world x 0, and reaching an edge while heading toward it counts as arrival.
            bool atLeft = -transform.localScale.x / 2 - playerPos.x > bottomGround.transform.localScale.x / 2;
            bool atRight = playerPos.x + transform.localScale.x / 2 > bottomGround.transform.localScale.x / 2;
            if ((Mathf.Abs(targetingPoint - playerPos.x) < maxSpeed * Time.deltaTime)
                || (atLeft && targetingPoint < playerPos.x)
                || (atRight && targetingPoint > playerPos.x)) {
                // arrive
                isOnMouseMoving = false;
                if (goSit) {
                    if (faceRight != sitToRight) {
                        // Make sure player is face to right
                        faceRight = sitToRight;
                        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                    }
                    animator.SetBool("swapSit", true);
                    goSit = false;
                }
            } else {
                if (targetingPoint < playerPos.x) {
                    moveLeft();
                } else {
                    moveRight();
                }
            }
        }
    }

    // Unique for iterator2 (move to bench)
    public void moveAndSit(float targetX, bool toRight) {
        if (isSit) {
            standUp();
        }
        int sign = toRight ? 1 : -1;
        // The stop point is 0.2 units to the sit side of targetX, e.g. 4 with toRight gives 4.2.
        moveToTarget(targetX + sign * 0.2f);
        goSit = true;
        sitToRight = toRight;

    }

    public void moveToTarget(float targetX) {
        isOnMouseMoving = true;
        targetingPoint = targetX;
    }

    public void standUp() {
        // Only the animator switch is requested here; isSit changes in Update once IdleStand is
        // reached.
        animator.SetBool("swapSit", true);
    }

    void moveLeft() {
        Vector3 playerPos = transform.position;
        // The same left edge test as in Update stops any further move left.
        if (-transform.localScale.x / 2 - playerPos.x > bottomGround.transform.localScale.x / 2) {
            return;
        }

        if (faceRight) {
            faceRight = false;
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        }
        transform.position = new Vector3(playerPos.x - maxSpeed * Time.deltaTime, playerPos.y, playerPos.z);
    }

    void moveRight() {
        Vector3 playerPos = transform.position;
        
        if (playerPos.x + transform.localScale.x / 2 > bottomGround.transform.localScale.x / 2) {
            return;
        }

        if (!faceRight) {
            faceRight = true;
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        }
        transform.position = new Vector3(playerPos.x + maxSpeed * Time.deltaTime, playerPos.y, playerPos.z);
    }
}

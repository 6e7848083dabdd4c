/*
 * Moves a 2D character horizontally in three ways, each advanced from Update. MoveForward makes a
 * step of a fixed distance, moveToTarget and moveAndSit walk to an x target that can end in
 * sitting, and moveAndDetect chases another object until centred on it or overlapping its
 * collider. Facing is kept in faceRight and shown by flipping the sign of localScale.x. Turn and
 * hand-raise requests wait until the step move stops, and the end of a target walk or chase fires
 * the single callback set by addNewCallBack.
 */
using UnityEngine;
public class CharacterMoveScript : MonoBehaviour {
    public NPCPD npcPD;

    [HideInInspector]
    public float targetingPoint;
    public bool faceRight;
    [HideInInspector]
    public bool isOnTargetMoving;
    [HideInInspector]
    public bool goSit;
    [HideInInspector]
    public bool isSit;
    [HideInInspector]
    public bool isHandRaised;
    public bool isOnDetectMoving;
    public GameObject detectTarget;

    private bool reachCenter;
    private bool chaseRight;
    private bool sitToRight;
    private bool once;
    private float destinationX;
    /// <summary>
    /// maxSpeed is in world units per second, so scaled by Time.deltaTime it gives one frame's
    /// travel, e.g. 2.5 at 60 fps is about 0.042 units.
    /// </summary>
    private float maxSpeed = 2.5f;
    public Animator animator;
    private SpriteRenderer spriteR;
    private bool moving = false;
    private bool hasPendingTurnAround = false;
    private bool hasPendingHandRaise = false;
    private Sprite storedSprite;

    public event ReachTargetCallback rtcallback;

    // Use this for initialization
    void Start () {
        npcPD = GetComponent<NPCPD>();
        spriteR = transform.GetComponent<SpriteRenderer>();
        if (!faceRight) {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        }
    }

    // Update is called once per frame
    void Update() {
        if (moving) {
            float speed = maxSpeed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(destinationX, transform.position.y, transform.position.z), speed);

            // MoveTowards does not pass destinationX, so the gap shrinks until it falls under 0.05
            // and the step ends.
            if (Mathf.Abs(transform.position.x - destinationX) < 0.05f) {
                moving = false;
                // Putting back the sprite captured in MoveForward undoes any frame the animator
                // showed while it ran.
                spriteR.sprite = storedSprite;
                if(animator != null) {
                    animator.enabled = false;
                }
            }
        }
        // Pending turn and hand raise run only once the step move has stopped.
        if (!moving && hasPendingTurnAround) {
            TurnAround();
        }
        if (!moving && hasPendingHandRaise) {
            RaiseHand();
        }
        if (isOnTargetMoving) {
            if (detectReachTarget()) {
                isOnTargetMoving = false;
                if (goSit) {
                    // Turn to face the sitToRight side before marking the character seated.
                    if (faceRight != sitToRight) {
                        TurnAround();
                    }
                    goSit = false;
                    isSit = true;
                }
                if (rtcallback != null) {
                    rtcallback();
                }
            } else {
                moveHorizontal(targetingPoint > transform.position.x, false);
            }
        }
        if (isOnDetectMoving) {
            // With reachCenter the chase ends when the x gap is under one frame's travel,
            // otherwise once the two colliders overlap in x. While detectTarget is null the else
            // branch runs, so the character keeps walking toward chaseRight.
            if (detectTarget != null && (reachCenter ? Mathf.Abs(detectTarget.transform.position.x - transform.position.x) < Mathf.Abs(maxSpeed * Time.deltaTime) : isPlayerEnterCollider(detectTarget))) {
                isOnDetectMoving = false;
                if (rtcallback != null) {
                    rtcallback();
                }
            } else {
                moveHorizontal(chaseRight, false);
            }
        }
    }

    public void addNewCallBack(ReachTargetCallback newCallback) {
        // Clearing first leaves one subscriber, so a new target's callback replaces the previous
        // one instead of adding to it.
        rtcallback = null;
        rtcallback += newCallback;
    }

    // Unique for iterator2
    public void moveAndDetect(GameObject obj, bool reachCenter) {
        isOnDetectMoving = true;
        detectTarget = obj;
        this.reachCenter = reachCenter;
        // if target is null, just move
        if(obj == null) {
            // With no target the chase goes on in the current facing.
            chaseRight = faceRight;
        } else {
            chaseRight = transform.position.x < detectTarget.transform.position.x;
        }
    }

    // Unique for iterator2
    public void moveAndSit(float targetX, bool toRight) {
        if (isSit) {
            standUp();
        }
        // The stop point is 0.2 units past targetX on the sit side, e.g. targetX 3 with toRight
        // gives 3.2.
        int sign = toRight ? 1 : -1;
        moveToTarget(targetX + sign * 0.2f);
        sitToRight = toRight;
        goSit = true;
    }

    public void moveToTarget(float targetX) {
        targetingPoint = targetX;
        isOnTargetMoving = true;
    }

    public void standUp() {
        isSit = false;
    }

    public void MoveForward(float amt) {
        // Direction is -1 if the sprite is flipped or localScale.x is negative, else +1, e.g. amt
        // 2 from x 1 while mirrored gives destinationX -1.
        int scalar = 1;
        if (spriteR == null)
            spriteR = transform.GetComponent<SpriteRenderer>();
        if (spriteR.flipX)
            scalar = -1;
        if (transform.localScale.x < 0)
            scalar = -1;
        destinationX = transform.position.x + (scalar * amt);
        moving = true;
        // The current sprite is kept so Update can restore it after switching the animator off.
        storedSprite = spriteR.sprite;

        if (animator != null)
            animator.enabled = true;
    }

    public void moveHorizontal(bool moveRight, bool overEdge) {
        Vector3 playerPos = transform.position;
        // Facing changes only when the direction changes, by negating localScale.x and updating
        // faceRight.
        if (moveRight) {
            if (!faceRight) {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                faceRight = true;
            }
            transform.position = new Vector3(playerPos.x + maxSpeed * Time.deltaTime, playerPos.y, playerPos.z);
        } else if (!moveRight) {
            if (faceRight) {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                faceRight = false;
            }
            transform.position = new Vector3(playerPos.x - maxSpeed * Time.deltaTime, playerPos.y, playerPos.z);
        }
    }

    public bool detectReachTarget() {
        // Arrival is a gap under this frame's travel, which is the distance one moveHorizontal
        // call covers.
        return Mathf.Abs(targetingPoint - transform.position.x) < Mathf.Abs(maxSpeed * Time.deltaTime);
    }

    public bool isPlayerEnterCollider(GameObject obj) {
        float player_left = obj.GetComponent<Collider2D>().bounds.min.x;
        float player_right = obj.GetComponent<Collider2D>().bounds.max.x;
        float desk_left = gameObject.GetComponent<Collider2D>().bounds.min.x;
        float desk_right = gameObject.GetComponent<Collider2D>().bounds.max.x;

        // Touching edges count as overlap, since only a strict gap on either side returns false.
        if (player_right < desk_left || player_left > desk_right) {
            // not overlap
            return false;
        }
        return true;
    }

    private void TurnAround() {

        // Mirroring and toggling faceRight together keep the two in step, and clearing the flag
        // makes a pending turn run once.
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        faceRight = !faceRight;
        hasPendingTurnAround = false;
    }

    public void TurnAroundWhenDoneMoving() {
        hasPendingTurnAround = true;
    }

    public void RaiseHandWhenDoneMoving() {
        hasPendingHandRaise = true;
    }

    private void RaiseHand() {
        hasPendingHandRaise = false;
        isHandRaised = true;
        isSit = false;
    }

    public void LowerHand() {
        hasPendingHandRaise = false;
        isHandRaised = false;
    }

    public bool isMoving() {
        return moving;
    }
}

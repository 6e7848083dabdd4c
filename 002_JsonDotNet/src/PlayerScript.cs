/*
 * Moves the character left and right along the ground in response to the A and D keys, a right
 * click, or calls to moveToTarget or moveAndSit. Sitting and standing are driven through the
 * animator's swapSit flag. Update first syncs isSit with the animator, then handles keys, then
 * steps toward targetingPoint while isOnMouseMoving is set. A pending sit (goSit) is carried out
 * when the walk ends.
 */
using UnityEngine;
public class PlayerScript : MonoBehaviour
{
    bool faceRight = true;
    
    private static float maxSpeed = 3f;
    float targetingPoint;
    bool isOnMouseMoving;
	bool isSit;
	bool goSit;
	bool sitToRight;
	
	GameObject bottomGround;
    Animator animator;
    // Use this for initialization
    void Start()
    {
        bottomGround = GameObject.FindGameObjectsWithTag("BottomGround")[0];
        animator = GetComponent<Animator>();
    }

	// Update is called once per frame
    void Update()
    {
		AnimatorStateInfo currentInfo = animator.GetCurrentAnimatorStateInfo (0);
		// Check the animator if it is sitting down.
		if ((currentInfo.IsName ("IdleSit") && !isSit) || (currentInfo.IsName ("IdleStand") && isSit)) {
			isSit = !isSit;
			animator.SetBool ("swapSit", false);
		}

        if (Input.GetKey("a"))
        {
            moveLeft();
            isOnMouseMoving = false;
			goSit = false;
			if(isSit){
				standUp();
			}
        }
        if (Input.GetKey("d"))
        {
            moveRight();
            isOnMouseMoving = false;
			goSit = false;
			if(isSit){
				standUp();
			}
        }
        
        	Vector3 position = transform.position;
        if (Input.GetMouseButtonDown(1))
        {
            isOnMouseMoving = true;
            goSit = false;
            if(isSit){
                standUp();
            }
            Vector3 chPos = Camera.main.WorldToScreenPoint(position);

			chPos.x = Input.mousePosition.x;
			// Only x comes from the mouse; keeping the character's screen depth converts it into a
			// world x at the character's distance from the camera.
			targetingPoint = Camera.main.ScreenToWorldPoint(chPos).x;
		}

		if(isOnMouseMoving)
		{
			// The checks treat the walls as plus and minus half the ground's x scale, which
			// assumes the ground is centred on x = 0. For example, with a ground scale of 10 the
			// right limit for the character's edge is x = 5.
			bool touchLeftWall = -transform.localScale.x / 2 - position.x>bottomGround.transform.localScale.x/2;
			bool touchRightWall = position.x + transform.localScale.x / 2 > bottomGround.transform.localScale.x/2;
			// Stops once the target is within one frame's step, for example 3 * 0.02 = 0.06 units
			// at 50 frames per second, so the character does not overshoot back and forth.
			if (Mathf.Abs(targetingPoint - position.x) < maxSpeed * Time.deltaTime 
			    || (touchLeftWall && targetingPoint < position.x) 
			    || (touchRightWall && targetingPoint > position.x)) {
				isOnMouseMoving = false;

                if (goSit){
					// Return to the original direction.
                    if (faceRight != sitToRight){
                        faceRight = sitToRight;
                        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                    }
					animator.SetBool ("swapSit", true);
					goSit = false;
				}

			} else if (targetingPoint < position.x) {
				moveLeft();
			} else {
				moveRight();
			}
		}
	}


    public void moveAndSit(float targetX, bool toRight){
		if (isSit) {
			standUp();
		}

        // Stops 0.2 units past targetX on the side it will face: targetX 4 facing left walks to
        // 3.8.
        int mov = toRight ? 1 : -1;
        moveToTarget(targetX + mov*0.2f);

		goSit = true;
		sitToRight = toRight;
    }
    public void moveToTarget(float targetX){
		isOnMouseMoving = true;
		targetingPoint = targetX;
	}

	public void standUp(){
		animator.SetBool ("swapSit", true);
    }

    void moveLeft() {
        Vector3 position = transform.position;
        if (-transform.localScale.x / 2 - position.x > bottomGround.transform.localScale.x / 2)
        {
            return;
        }
        if(faceRight){
            faceRight = false;
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        }
		transform.position = new Vector3(position.x - maxSpeed * Time.deltaTime, position.y, position.z);
    }
    void moveRight(){
        Vector3 position = transform.position;
        if (position.x + transform.localScale.x / 2 > bottomGround.transform.localScale.x / 2)
        {
            return;
        }
        if (!faceRight)
        {
            faceRight = true;
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        }
		transform.position = new Vector3(position.x + maxSpeed * Time.deltaTime, position.y, position.z);
    }
}

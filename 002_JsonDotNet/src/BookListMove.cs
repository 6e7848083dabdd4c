/*
 * Drives a slide in and out Animator with an isMoving bool. Once a Move state is running, the bool
 * is cleared. A move requested while an animation is still playing is remembered in continueMove
 * and replayed when the next Idle state is reached.
 */
using UnityEngine;

public class BookListMove : MonoBehaviour {

	private Animator animator;

	private bool continueMove;

	void Start () {

		animator = GetComponent<Animator>();

	}
	
	void Update () {
		
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		bool moving = animator.GetBool("isMoving");
		
		if (stateInfo.IsName("MoveIn") || stateInfo.IsName("MoveOut")) {
			if (moving) {
				animator.SetBool ("isMoving", false);
			}
		}
		
		if (stateInfo.IsName("IdleIn") || stateInfo.IsName("IdleOut")) {
			if (continueMove) {

				animator.SetBool("isMoving", true);
				
				continueMove = false;
			}
		}
	}
	
	public void moveIn()
	{
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		if (stateInfo.IsName("IdleOut")) {
			animator.SetBool("isDisplayed", true);
			animator.SetBool("isMoving", true);
		} 
		else if (stateInfo.IsName("MoveOut")) {
			// During a move out, the request is queued and isDisplayed is set; Update raises
			// isMoving once an idle state is reached.
			continueMove = true;
			animator.SetBool("isDisplayed", true);
		}
		
	}
	
	public void moveOut()
	{
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		if (stateInfo.IsName("IdleIn")) {
			animator.SetBool("isMoving", true);
		} 
		else if (stateInfo.IsName("MoveIn")) {
			continueMove = true;
			animator.SetBool("isDisplayed", false);
		}
	}
}

/*
 * Puts a string in text and plays "SlideTextAnim", raising actionComplete once that state passes
 * 95% of its length.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideText : MonoBehaviour {
    public Text text;
    public Animator anim;

    [HideInInspector]
    public bool actionComplete;

    // Use this for initialization
    void Start () {
        actionComplete = false;
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("SlideTextAnim"))
        {
            // Completion is flagged at 95% of the state rather than at its very end.
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= .95f)
            {
                actionComplete = true;
            }
        }

        // Pressing space replays the slide with "Round 1".
        if (Input.GetKeyDown("space"))
        {
            StartSlide("Round 1");
        }
    }

    public void StartSlide(string input)
    {
        text.text =  input;

        // The flag is cleared before the animation restarts, so a watcher waits for the new run.
        actionComplete = false;
        anim.Play("SlideTextAnim");
    }
}

/*
 * Moves or scales a panel between open and closed with iTween, tracks the state and swaps a toggle
 * button's sprite. Setup records the open position and fixes the closed target. It must run before
 * any slide, and Start runs it unless it was already called. Toggle alternates SlideOpen and
 * SlideClosed and also folds in the book navigation extenders.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideOpenClosed : MonoBehaviour {

    public bool startClosed;
    private bool closed = true;

    public float time = 1.25f;
    public bool slideX;
    public bool slideY;
    public bool scale;
    public Vector2 slidePos;
    public Vector3 startPos;
    public Sprite maximize;
    public Sprite minimize;
    public Toggle button;

    private bool setup;
	
	void Start ()
    {
        if (!setup)
        {
            Setup();
        }
    }

    public void Setup()
    {
        closed = startClosed;
        // The position at setup becomes the target SlideOpen returns to.
        startPos = transform.localPosition;
        if (button != null)
        {
            if (closed)
            {
                button.GetComponent<Image>().sprite = maximize;
            }
            else
            {
                button.GetComponent<Image>().sprite = minimize;
            }
        }

        // An axis that is not slid keeps its current coordinate in the closed target.
        if (!slideX)
        {
            slidePos.x = transform.localPosition.x;
        }

        if (!slideY)
        {
            slidePos.y = transform.localPosition.y;
        }

        // Time is zeroed so a panel that starts closed snaps shut at once, and the real duration
        // is then restored.
        float temp = time;
        time = 0;
        if (startClosed)
        {
            SlideClosed();
        }
        time = temp;
        setup = true;
    }
	// Use this for initialization
	void Awake ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
    }

	public void SlideClosed()
	{
        // Scaling collapses x, y or both to 0. With both flags set, two ScaleTo calls are issued.
        if (scale)
        {
            if (slideX)
            {
                iTween.ScaleTo(gameObject, new Vector3(0, 1, 1), time);
            }
            if (slideY)
            {
                iTween.ScaleTo(gameObject, new Vector3(1, 0, 1), time);
            }
        }
        else
        {
            // The closed target uses slidePos with the current local z.
            iTween.MoveTo(gameObject, iTween.Hash("position", slidePos.XYSetZ(transform.localPosition.z), "islocal", true, "time", time));
        }
    }

	public void SlideOpen()
	{
        if (scale)
        {
            iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), time);
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", startPos, "islocal", true, "time", time));
        }
    }

    public void Toggle()
    {
        if (closed)
        {
            SlideOpen();
            
        }
        else
        {
            SlideClosed();
        }
        // The flag flips right after the animation starts, not when it finishes.
        closed = !closed;

        if (GameControl.instance.bookNavigation != null && GameControl.instance.bookNavigation.extended)
        {
           
            GameControl.instance.bookNavigation.ToggleExtenders();
        }
        if (button != null)
        {
            if (closed)
            {
                button.GetComponent<Image>().sprite = maximize;
            }
            else
            {
                button.GetComponent<Image>().sprite = minimize;
            }
        }
    }

    public bool isOpen()
    {
        return !closed;
    }
}

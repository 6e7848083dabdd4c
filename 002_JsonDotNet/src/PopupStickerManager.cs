/*
 * Shows a radial popup menu at the mouse on double-click and turns hovering and clicking into
 * creating one of five state kinds. Update hides the menu whenever canPopUp is false. While the
 * menu is visible, Update tests the mouse against the outer circle, then against each zone in
 * turn, swaps in that zone's sprite, and on a left press hands lineExistsAfterPopup to that zone's
 * CreateStateBtn, calls CreateState and hides the menu. A left press outside the circle closes the
 * menu, and a right release closes it and destroys StickerManager's pending mouse line. The static
 * instance points at the last manager to run Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopupStickerManager : MonoBehaviour {

    public bool canPopUp = false;

    public CreateStateBtn actionStateCreator;
    public CreateStateBtn choiceStateCreator;
    public CreateStateBtn dialogueStateCreator;
    public CreateStateBtn ifStateCreator;
    public CreateStateBtn endStateCreator;

    public CircleCollider2D overallCollider;


    public PolygonCollider2D actionClickZone;
    public PolygonCollider2D choiceClickZone;
    public PolygonCollider2D dialogueClickZone;
    public PolygonCollider2D ifClickZone;
    public PolygonCollider2D endClickZone;

    public Sprite actionSprite;
    public Sprite choiceSprite;
    public Sprite dialogueSprite;
    public Sprite ifSprite;
    public Sprite endSprite;

    bool popingUp;

    /// <summary>
    /// Whether this Image is enabled is the menu's visible state.
    /// </summary>
    private Image renderer;
    private Sprite offSprite;

    public bool lineExistsAfterPopup;

    public static PopupStickerManager instance; 

	// Use this for initialization
	void Start () {
        renderer = transform.GetComponent<Image>();
        // The starting sprite is kept as the idle image that is restored when the mouse leaves the
        // circle.
        offSprite = renderer.sprite;

        instance = this;

        lineExistsAfterPopup = false;
	}

    /// <summary>
    /// Hovered zone: 1 action, 2 choice, 3 dialogue, 4 if, 5 end, 0 none.
    /// </summary>
    int actionOver = 0;
    bool leftClicked;
    bool rightClicked;
	// Update is called once per frame
	void Update () {
        if (!canPopUp)
        {
            renderer.enabled = false;
        }
        // Left is sampled on press and right on release, once per frame, so every branch below
        // sees the same click.
        leftClicked = Input.GetMouseButtonDown(0); 
        rightClicked = Input.GetMouseButtonUp(1);

        if (renderer.enabled) {
            // The raw screen mouse position is tested against the colliders, so the colliders'
            // coordinates must match screen pixels.
            if (overallCollider.OverlapPoint(Input.mousePosition))
            {
                // Zones are tested in this order, and the first one that overlaps wins.
                if (actionClickZone.OverlapPoint(Input.mousePosition))
                {
                    renderer.sprite = actionSprite;
                    actionOver = 1;
                    if (leftClicked)
                    {
                        // connectOnCreate is set just before CreateState, so the creator sees the
                        // flag's value at click time.
                        actionStateCreator.connectOnCreate = lineExistsAfterPopup;
                        actionStateCreator.CreateState();
                        renderer.enabled = false;
                        
                    }
                    

                }
                else if (choiceClickZone.OverlapPoint(Input.mousePosition))
                {
                    renderer.sprite = choiceSprite;
                    actionOver = 2;
                    if (leftClicked)
                    {
                        choiceStateCreator.connectOnCreate = lineExistsAfterPopup;
                        choiceStateCreator.CreateState();
                        renderer.enabled = false;
                    }
                }
                else if (dialogueClickZone.OverlapPoint(Input.mousePosition))
                {
                    renderer.sprite = dialogueSprite;
                    actionOver = 3;
                    if (leftClicked)
                    {
                        dialogueStateCreator.connectOnCreate = lineExistsAfterPopup;
                        dialogueStateCreator.CreateState();
                        renderer.enabled = false;
                    }
                }
                else if (ifClickZone.OverlapPoint(Input.mousePosition))
                {
                    renderer.sprite = ifSprite;
                    actionOver = 4;
                    if (leftClicked)
                    {
                        ifStateCreator.connectOnCreate = lineExistsAfterPopup;
                        ifStateCreator.CreateState();
                        renderer.enabled = false;
                    }
                }
                else if (endClickZone.OverlapPoint(Input.mousePosition))
                {
                    renderer.sprite = endSprite;
                    actionOver = 5;
                    if (leftClicked)
                    {
                        endStateCreator.connectOnCreate = lineExistsAfterPopup;
                        endStateCreator.CreateState();
                        renderer.enabled = false;
                    }
                }
            }
            else
            {
                renderer.sprite = offSprite;
                actionOver = 0;
                if (leftClicked)
                {
                    renderer.enabled = false;
                }
                
            }

            // A right release closes the menu whatever zone is hovered.
            if (rightClicked)
            {
                renderer.enabled = false;
                if (StickerManager.instance.mouseLine != null)
                {
                    Destroy(StickerManager.instance.mouseLine);
                }
            }


        }
        else if (MouseExtensions.instance.DoubleClicked() && canPopUp)
        {
            PopupAtMouse();
        }
        // Clearing the flag comes after the zone handlers read it, so a line flag set before a
        // click carries into that click and no further.
        if (leftClicked)
        {
            lineExistsAfterPopup = false;
        }
        

    }

    public void PopupAtMouse()
    {
        renderer.enabled = true;
        // The menu starts at zero scale and iTween grows it to full size over one second.
        transform.localScale = new Vector3(0f, 0f, 0f);
        transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z);
        popingUp = true;
        Hashtable args = new Hashtable();
        args.Add("scale", new Vector3(1f, 1f, 1f));
        args.Add("time", 1);
        args.Add("oncomplete", "finishedPopup");

        iTween.ScaleTo(gameObject, args);
    }

    public void FinishedPopup()
    {
        // Clears popingUp and hides the menu.
        popingUp = false;
        renderer.enabled = false;
    }

    public void AllowPopUp()
    {
        canPopUp = true;
    }

    public void StopPopUp()
    {
        canPopUp = false;
    }
}

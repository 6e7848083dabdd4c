/*
 * Makes a sticker draggable in world space and ties it to its StateNode. setPanelContent pushes a
 * node's data into whichever content input or variable component the sticker carries, while
 * SetStateContent and getPanelContent pull edits back into state. OnMySelected or OnMySelectedAll
 * starts a drag by storing the grab offset. LateUpdate then follows the mouse and copies the
 * position into the node each frame, and a left mouse-up ends the drag. drawLineOnMouse starts a
 * connection line, and the next mouse-up joins it to whatever sticker lies under the cursor
 * through the StickerManager.
 */
using UnityEngine;

public class DraggableSticker : MonoBehaviour
{

    private int savedIndex;

    public bool isHead = false;
    /// <summary>
    /// Remembers the els flag from drawLineOnMouse so the mouse-up in Update can pass the same
    /// direction to connect again.
    /// </summary>
    private bool els2;
    /// <summary>
    /// Set while a connection line is being drawn from this sticker; it suppresses dragging in
    /// LateUpdate and is cleared on the next mouse-up.
    /// </summary>
    [HideInInspector] public bool isStringing = false;
    public Vector2 startPos;
    [HideInInspector]
    public bool showMargin = false;

    /// <summary>
    /// Node holding this sticker's saved data; LateUpdate writes the position into it whenever it
    /// is not null.
    /// </summary>
    public StateNode state;


    private Vector3 dragBeginDiff;       // Value that is added to the mouse position to get the center
    public bool isDragging = false;
    /// <summary>
    /// Gates OnMySelected only; Start sets it true, and StopDragging and StartDragging toggle it.
    /// </summary>
    public bool canDrag = false;
    public bool variable = false;




    //// FUNCTION TO SET THE PANEL'S CONTENT FROM THE BACK EDN
    public void setPanelContent()
    {
        // --------------------------------------------------------------- panel content editing
        DialogContentInput dci = transform.GetComponentInChildren<DialogContentInput>();
        // Each block below runs only when the matching component is present. The direct casts
        // require state to be null or of the matching node type, since any other type throws an
        // InvalidCastException.
        if (dci != null)
        {
            DialogStateNode node = (DialogStateNode)state;
            if (node != null)
            {
                dci.setContent(node);
            }
        }


        // ---------------------------------------------------------------- choice content editing
        ChoiceSticker cs = transform.GetComponent<ChoiceSticker>();
        if (cs != null)
        {
            ChoiceStateNode node = (ChoiceStateNode)state;

            state = node;
        }



        ActionContentInput aci = transform.GetComponentInChildren<ActionContentInput>();
        if (aci != null)
        {
            ActionStateNode node = (ActionStateNode)state;
            if (node != null)
            {
                aci.setContent(node);
            }
        }

        IfContentInput ici = transform.GetComponentInChildren<IfContentInput>();
        if (ici != null)
        {
            IfStateNode node = (IfStateNode)state;
            if (node != null)
            {
                ici.setContent(node);
            }
        }

        EndContentInput eci = transform.GetComponentInChildren<EndContentInput>();
        if (eci != null)
        {
            EndStateNode node = (EndStateNode)state;
            if (node != null)
            {
                eci.setContent(node);
            }
        }

        // A VisualVariable marks a variable-style sticker; an added MathFunction component means
        // the node is read as a MathStateNode instead of a VariableStateNode.
        VisualVariable vv = transform.GetComponent<VisualVariable>();
        if (vv != null)
        {
            MathFunction mf = transform.GetComponent<MathFunction>();
            if (mf == null)
            {
                VariableStateNode node = (VariableStateNode)state;
                // state must already hold a node here, as it is read without a null check.
                vv.displayName = node.displayName;
                vv.value = node.newValue;
                vv.Setup(node.owner);
                // A get node leaves beingSet false and runs ClickedGet; a set node sets beingSet
                // and fires the set button's click handlers as if it had been pressed.
                vv.beingSet = !node.get;


                if (node.get) { vv.ClickedGet(); }
                else { vv.set.onClick.Invoke(); }
            }
            else
            {
                MathStateNode node = (MathStateNode)state;
                mf.field1.text = node.leftSide;
                mf.operation = node.operation;
                mf.field2.text = node.rightSide;

                mf.Setup(node);
            }
        }
    }



    //// FUNCTION TO SAVE THE PANEL'S CONTENT TO THE NODE
    public void SetStateContent()
    {
        // Only variable nodes are written back: the VisualVariable's current value becomes the
        // node's newValue, and other node types are left untouched.
        if (state as VariableStateNode != null)
        {
            VariableStateNode node = state as VariableStateNode;

            VisualVariable vv = transform.GetComponent<VisualVariable>();
            node.newValue = vv.value;
            state = node;
        }
    }



    // FUNCTION TO GET THE ALREADY EXISTING NODE FROM THE PANEL
    public void getPanelContent()
    {
        // Adopts the node held by a child IfContentInput when it has one; otherwise state stays as
        // it was.
        IfContentInput ici = transform.GetComponentInChildren<IfContentInput>();
        if (ici != null && ici.isn != null)
        {
            state = ici.isn;
        }
    }
    // Use this for initialization
    void Start()
    {
        canDrag = true;
    }

    // Update is called once per frame
    void Update()
    {
        // A left mouse-up anywhere ends any drag. If a line was being drawn it connects to the
        // sticker under the cursor; when nothing is there only the stringing flag is cleared.
        if (Input.GetMouseButtonUp(0))  // OnDrop or MouseUp
        {
            isDragging = false;
            if (this.isStringing == true)  // Stringing the sticker
            {
                isStringing = false;
                GameObject mos = mouseOnSticker();
                if (mos != null)
                {
                    // The third argument is !els2, the same value drawLineOnMouse passed when the
                    // mouse-following line began.
                    ScriptorControl.instance.stickerManager.connect(this.gameObject, mos, !els2, false);
                    els2 = false;
                }
            }
        }
    }

    void LateUpdate()
    {
        // Stringing takes priority, so drawing a line never moves the sticker.
        if (isStringing == true) isDragging = false;

        if (isDragging == true) // Drag the sticker
        {
            Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);   // Dragging positing determine
            // Keeps the original z; the stored offset keeps the grab point under the cursor, e.g.
            // grabbing 1 unit left of center keeps the center 1 unit right of the mouse.
            transform.position = new Vector3(mp.x + dragBeginDiff.x, mp.y + dragBeginDiff.y, transform.position.z);
        }

        if (state != null)
        {
            // Copying every frame keeps the node's stored position in step with the sticker,
            // including during a drag.
            state.posX = transform.position.x;
            state.posY = transform.position.y;
        }
    }

    public void OnMySelected()
    {
        if (canDrag)
        {
            // The offset is captured only when a drag begins, so repeated calls during one drag do
            // not shift the grab point.
            if (isDragging == false) dragBeginDiff = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            isDragging = true;

            // Moves this sticker after its siblings in the hierarchy order and records it as
            // focused in the StickerManager.
            gameObject.transform.SetAsLastSibling();
            ScriptorControl.instance.stickerManager.onFocusStickers.Add(this.gameObject);
        }
    }

    public void OnMySelectedAll()
    {
        // Unlike OnMySelected this ignores canDrag, and each call instantiates another Margin
        // child.
        if (isDragging == false) dragBeginDiff = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
        isDragging = true;

        showMargin = true;
        GameObject focusMargin = Instantiate(ScriptorControl.instance.stickerManager.marginPref);
        focusMargin.name = "Margin";
        // The margin sits behind the sticker at local z 2 and is scaled up to frame it.
        focusMargin.transform.parent = this.transform;
        focusMargin.transform.localPosition = new Vector3(0, 0, 2);
        focusMargin.transform.localScale = new Vector3(1.35f, 1.15f, 1);

        ChoiceSticker cs = transform.GetComponent<ChoiceSticker>();
        if (cs != null)
        {
            // Choice stickers frame their background instead; the local values are set after
            // reparenting so they apply relative to the background.
            Transform background = cs.background;
            focusMargin.transform.parent = background;
            focusMargin.transform.localScale = new Vector3(1.9f, 1.35f, 1);
            focusMargin.transform.localPosition = new Vector3(-0.0125f, 0.075f, 2);
        }

    }

    private void OnMouseOver()
    {
        // Only stickers flagged as variable start a drag from a direct left click here.
        if (variable && Input.GetMouseButtonDown(0))
        {
            OnMySelected();
        }
    }

    /// <summary>
    /// Returns the first overlapping collider's object that has a DraggableSticker, or the parent
    /// of an object named InputNode; null when neither is found.
    /// </summary>
    GameObject mouseOnSticker()
    {
        Vector3 mPos = Input.mousePosition;                         // Mouse position
        Vector2 cPos = Camera.main.ScreenToWorldPoint(mPos);        // Conver to camera position(in world)

        Collider2D[] overlaps = Physics2D.OverlapPointAll(cPos);

        if (overlaps.Length > 0)
        {
            foreach (Collider2D overlap in overlaps)
            {
                // if the overlap got gameobject that has DraggableSticker, it is what we want
                if (overlap.gameObject.GetComponent<DraggableSticker>() != null)
                {
                    return overlap.gameObject;
                }
                else if (overlap.gameObject.name == "InputNode")
                {
                    return overlap.transform.parent.gameObject;
                }

            }
        }

        return null;
    }

    /// <summary>
    /// Flags the StickerManager that a mouse line is being drawn and asks it to connect source to
    /// no target yet; the third argument is the negation of els.
    /// </summary>
    public void drawLineOnMouse(GameObject source, bool els)
    {
        ScriptorControl.instance.stickerManager.creatingMouseLine = true;
        els2 = els;
        if (els)
        {
            ScriptorControl.instance.stickerManager.connect(source, null, false, false);
        }
        else
        {
            ScriptorControl.instance.stickerManager.connect(source, null, true, false);
        }
    }

    /// <summary>
    /// give sticker the right name
    /// </summary>
    /// <param name="nam"></param>
    public void SetStickerName(string nam)
    {
        // Requires state to be set; the name is stored on the node, not on the GameObject.
        state.name = nam;
    }

    public void StopDragging()
    {
        // Disables sticker dragging and mirrors the change on the main camera's CameraZoom;
        // StartDragging reverses both.
        canDrag = false;
        Debug.Log("stopped draggable sticker");
        Camera.main.GetComponent<CameraZoom>().StopDragging();
    }

    public void StartDragging()
    {
        canDrag = true;
        Camera.main.GetComponent<CameraZoom>().StartDragging();
    }
}

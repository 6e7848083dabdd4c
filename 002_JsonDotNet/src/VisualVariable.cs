/*
 * Shows one variable, as a UI row or a world sticker, with a name, an editable value and get/set
 * controls. Setup fills the display from the fields, which Set copies from another instance.
 * ValueChanged stores edits and refreshes the sticker's state node. BeginDragging makes the object
 * follow the mouse until the button is released, pausing camera dragging meanwhile.
 */
using TELVOZO.ExpressionParser;
using UnityEngine;
using UnityEngine.UI;

public static class VectorExtensions {
    /// <summary>
    /// Pads a 2D vector with z = 0 so it can be added to a world position.
    /// </summary>
    public static Vector3 XYZ(this Vector2 vec) {
        return new Vector3(vec.x, vec.y, 0);
    }
}
public class VisualVariable : MonoBehaviour {

    public VariableType type;
    public string displayName;
    public string value;
    public string owner;
    public VariableManager manager;
    public Button get;
    public Button set;

    public Text displayText;

    private InputField valueInput;

    private bool dragging;
    private Vector2 offset;

    public VariableNode getNode, setNode;

    public SlideOpenClosed openCloser;
    public bool beingSet;

    // Use this for initialization
    void Start() {
        beingSet = false;

        if (manager == null)
            manager = ScriptorControl.instance.variableManager;
        openCloser = transform.GetComponentInChildren<SlideOpenClosed>();
    }

    // Update is called once per frame
    void Update() {
        if (manager == null)
            manager = ScriptorControl.instance.variableManager;
        if (dragging) {
            // The offset saved in BeginDragging keeps the grab point under the cursor, and the
            // object's own z is kept.
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset.XYZ();
            pos.z = transform.position.z;
            transform.position = pos;
            if (Input.GetMouseButtonUp(0)) {
                dragging = false;
            }
        }
    }

    public VariableStateNode GetStateNode() {
        return transform.GetComponent<DraggableSticker>().state as VariableStateNode;
    }

    public void Setup(string ownr) {
        owner = ownr;
        if (displayText == null) {
            displayText = transform.GetChild(0).GetComponent<Text>();
        }
        displayText.text = displayName;
        valueInput = transform.GetComponentInChildren<InputField>();
        valueInput.text = value;
        // Number values accept decimal input only; types other than Number and String keep their
        // current content type.
        if (type == VariableType.Number) {
            valueInput.contentType = InputField.ContentType.DecimalNumber;
        } else if (type == VariableType.String) {
            valueInput.contentType = InputField.ContentType.Standard;
        }
        SlideOpenClosed[] toSetup = transform.GetComponentsInChildren<SlideOpenClosed>();
        foreach (SlideOpenClosed slide in toSetup) {
            slide.Setup();
        }

    }

    public void ValueChanged(string newVal) {
        value = newVal;
        // The text is assigned under the Standard type and the old type is restored afterwards, so
        // the number type's character validation does not alter the shown value.
        InputField.ContentType contentType = valueInput.contentType;
        valueInput.contentType = InputField.ContentType.Standard;
        valueInput.text = newVal;
        valueInput.contentType = contentType;

        // On a sticker copy, the state node is refreshed with the new value.
        if (transform.GetComponent<DraggableSticker>() != null) {
            transform.GetComponent<DraggableSticker>().SetStateContent();
        }
    }

    public void BeginDragging() {
        Debug.Log("Began Dragging");
        offset = (transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition)).XY();
        dragging = true;
        // Camera dragging is stopped so moving the sticker does not pan the view.
        Camera.main.GetComponent<CameraZoom>().StopDragging();
    }

    public void StopDragging() {
        dragging = false;
        Camera.main.GetComponent<CameraZoom>().StartDragging();
    }

    public void Set(VisualVariable v) {
        displayName = v.displayName;
        value = v.value;
        manager = v.manager;
        owner = v.owner;
        type = v.type;
        Setup(owner);
    }

    public void CreateWorld() {
        manager.WorldSpaceVisualVariable(this);
    }

    /// <summary>
    /// Get mode closes the value input and shows the get node. The get and set slides flip only
    /// when the get slide is open, so both change together.
    /// </summary>
    public void ClickedGet() {
        if (valueInput.GetComponent<SlideOpenClosed>().isOpen()) {
            valueInput.GetComponent<SlideOpenClosed>().Toggle();
        }
        if (get.GetComponent<SlideOpenClosed>().isOpen()) {
            get.GetComponent<SlideOpenClosed>().Toggle();
            set.GetComponent<SlideOpenClosed>().Toggle();
        }

        getNode.gameObject.SetActive(true);
        beingSet = false;
    }

    /// <summary>
    /// Set mode hides the get node and opens the value input; beingSet records which mode is
    /// active.
    /// </summary>
    public void ClickedSet() {
        getNode.gameObject.SetActive(false);

        if (!valueInput.GetComponent<SlideOpenClosed>().isOpen()) {
            valueInput.GetComponent<SlideOpenClosed>().Toggle();
        }
        if (get.GetComponent<SlideOpenClosed>().isOpen()) {
            get.GetComponent<SlideOpenClosed>().Toggle();
            set.GetComponent<SlideOpenClosed>().Toggle();
        }
        beingSet = true;
    }
}

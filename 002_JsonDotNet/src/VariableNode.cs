/*
 * Endpoint on a variable sticker for drawing links. Pressing the mouse on it starts a line through
 * the variable manager, and releasing over it completes the line to it. The get flag marks which
 * side the node is on, and a node only records a partner of the other kind.
 */
using UnityEngine;

public class VariableNode : MonoBehaviour {
    public VisualVariable variable;

    public GameObject inputField;

    public bool get;

    private bool mouseOver;

    private VariableNode connected;

    private VariableType type;

    public bool then = true;


    // Use this for initialization
    void Start() {
        if (variable != null) {
            type = variable.type;
        }
    }

    // Update is called once per frame
    void Update() {

    }
    public bool HasConnection() {
        return connected != null;
    }
    public void Connect(VariableNode v) {
        if (v.get != get) {
            connected = v;
        }
    }

    private void OnMouseDown() {
        ScriptorControl.instance.variableManager.DrawVariableLine(this.gameObject);
    }

    private void OnMouseOver() {
        if (Input.GetMouseButtonUp(0)) {
            ScriptorControl.instance.variableManager.ConnectVariableLine(this.gameObject);
            // The value input is hidden once this node receives a link.
            if (inputField != null) {
                inputField.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Requires a connection. It drops and redraws the link, keeping the partner's then flag.
    /// </summary>
    public void RefreshConnection() {
        GameObject otherObject = connected.gameObject;
        bool then = connected.then;
        ScriptorControl.instance.stickerManager.disconnect(this.gameObject, connected.gameObject, true);
        ScriptorControl.instance.stickerManager.connect(this.gameObject, otherObject, then, true);
    }
    /// <summary>
    /// Walks up the parents to the nearest DraggableSticker, returning null past the root.
    /// </summary>
    DraggableSticker TopSticker(Transform g) {
        if (g == null)
            return null;
        DraggableSticker d = g.GetComponent<DraggableSticker>();
        if (d != null) {
            return d;
        } else {
            return TopSticker(g.parent);
        }
    }
    public void RemoveConnection() {
        connected = null;
    }

    public VariableNode Connected() {
        return connected;
    }
}

/*
 * Draws a LineRenderer from a source object either to a target object or, while target is null, to
 * the mouse. Every Update redraws both ends and, once a target exists, stretches and rotates a
 * child collider cube along the segment so the line can be clicked. disconnect reports the break
 * to the StickerManager and refreshes the variable get node's connection where needed.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    public UnityEngine.Color lineColor = UnityEngine.Color.red;                     // Default color
    public GameObject source;
    public GameObject target;       // null while the line follows the mouse
    public Vector3 targetPos;
    public bool variable = false;

    GameObject cube;


    // Use this for initialization
    void Start()
    {
        cube = transform.Find("ColliderCube").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        updateLine();
    }

    void updateLine()
    {
        // Fixed ends use z 2, while the mouse end uses z 1.
        Vector3 sPos = new Vector3(source.transform.position.x, source.transform.position.y, 2.0f);
        this.gameObject.GetComponent<LineRenderer>().SetPosition(0, sPos);


        if (target == null)   // We're clicking right now, source target is NULL!
        {
            // While following the mouse, StickerManager's selectedSomething is held true; it is
            // reset once a target exists.
            IteratorUtilities.sm.selectedSomething = true;

            targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            targetPos = new Vector3(targetPos.x, targetPos.y, 1.0f);
            this.gameObject.GetComponent<LineRenderer>().SetPosition(1, targetPos);

            // Disable the line cube
            cube.GetComponent<BoxCollider2D>().enabled = false;


        }
        else
        {
            if (IteratorUtilities.sm != null) IteratorUtilities.sm.selectedSomething = false;

            Vector3 tPos = new Vector3(target.transform.position.x, target.transform.position.y, 2.0f);
            this.gameObject.GetComponent<LineRenderer>().SetPosition(1, tPos);


            // Position set to the middle of start and end posision
            cube.transform.position = (source.transform.position + target.transform.position) / 2;

            // Rotation is all 0
            cube.transform.rotation = Quaternion.identity;


            // Rotate the cube appropriate angle along z axis
            Vector2 a = new Vector2(target.transform.position.x - source.transform.position.x, target.transform.position.y - source.transform.position.y);
            // Vector2.Angle gives an unsigned angle from straight down, 0 to 180, negated when the
            // target lies left of the source. E.g. a target to the right gives 90, turning the
            // cube's down axis to point right; a target to the left gives -90.
            float angle = Vector2.Angle(a, new Vector2(0f, -1f));
            Vector3 z = new Vector3(0.0f, 0.0f, angle);
            if (target.transform.position.x < source.transform.position.x)
            {
                z = new Vector3(0.0f, 0.0f, -angle);
            }
            // Rotate is relative, so the identity reset above keeps turns from accumulating each
            // frame.
            cube.transform.Rotate(z);


            // Scale to match size
            cube.transform.localScale = new Vector3(cube.transform.localScale.x, a.magnitude - .5f, cube.transform.localScale.z);
        }

        this.gameObject.GetComponent<LineRenderer>().enabled = true;
        this.gameObject.GetComponent<LineRenderer>().SetColors(lineColor, lineColor);


    }

    public void disconnect()
    {
        Debug.Log("ran disconnect");
        if (target != null)
        {
            // Regular lines start from child nodes of the stickers, so the parents are reported;
            // variable lines report source and target themselves.
            GameObject opBackNode = source.transform.parent.gameObject;
            GameObject targetBackNode = target.transform.parent.gameObject;

            VariableNode variableNode = null;
            if (variable)
            {
                opBackNode = source;
                targetBackNode = target;
                // Picks the source as the variable node if its get flag is false, otherwise the
                // target.
                if (!source.GetComponent<VariableNode>().get)
                { variableNode = source.GetComponent<VariableNode>(); }
                else
                { variableNode = target.GetComponent<VariableNode>(); }
            }

            // Tell the StickerManager that this line got disconnected
            GameObject.Find("StickerManager").GetComponent<StickerManager>().disconnect(opBackNode, targetBackNode, variable, this.gameObject);
            // After the StickerManager drops the link, a get node that still has a connection
            // refreshes it.
            if (variableNode != null && variableNode.variable != null && variableNode.variable.getNode.HasConnection())
            {
                variableNode.variable.getNode.RefreshConnection();
            }

        }
    }

}

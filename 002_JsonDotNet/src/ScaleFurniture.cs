/*
 * Makes a corner handle of a furniture sprite that resizes its parent while dragged. During a drag
 * the handle follows the "mouse" object, subject to the book's axis locks. The two neighbouring
 * corners are moved to keep a rectangle, and the furniture is re-centered between this handle and
 * the opposite one and scaled uniformly. Corners are unparented on mouse down, so scaling the
 * parent does not drag them along, and reparented on mouse up. Sibling handles and the opposite
 * corner are found lazily in Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScaleFurniture : MonoBehaviour
{
    private Transform mouse;
    private Vector2 scl;
    private bool scaling;
    public BookNavigation book;
    public bool up;
    public bool left;
    private Transform furn;
    public List<Transform> corners;
    private Vector2 baseCornerScale;
    private Vector2 baseScale;
    public Transform crossCorner;
    private bool flippedX;
    private bool flippedY;

    // Use this for initialization
    void Start()
    {
        scaling = false;
        corners = new List<Transform>();
        mouse = GameObject.Find("mouse").transform;
        furn = transform.parent;
        // up and left are fixed from where the handle sits relative to its parent at start. Every
        // sibling test relies on them.
        up = transform.position.y > transform.parent.position.y;
        left = transform.position.x <= transform.parent.position.x;
        book = GameObject.Find("Furniture Book").GetComponent<BookNavigation>();
        flippedX = false;
        flippedY = false;
    }

    public void OnMouseDown()
    {
        scaling = true;
        // Detaching the opposite corner and all siblings lets FixedUpdate place them freely while
        // the parent is scaled and moved.
        crossCorner.parent = null;
        foreach (Transform child in corners)
        {
            child.parent = null;
        }
        scl = new Vector2(furn.position.x - transform.position.x, furn.position.y - transform.position.y);
        if (up)
        {
            scl.y = scl.y * -1;
        }
        if (left)
        {
            scl.x = scl.x * -1;
        }
        // Tells the book a handle is being dragged until the mouse is released.
        book.grabbed = true;
    }
    public void OnMouseUp()
    {
        book.grabbed = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (crossCorner == null)
        {
            if(left)
            {
                // Mirrors the handle's own sprite for left and top corners.
                transform.GetComponent<SpriteRenderer>().flipX = true;
            }
            if(up)
            {
                transform.GetComponent<SpriteRenderer>().flipY = true;
            }
            baseScale = transform.parent.localScale;
            // Scans every child with ScaleFurniture, this handle included. The opposite corner is
            // the one whose left and up both differ.
            for (int i = 0; i < furn.childCount; i++)
            {
                Transform child = furn.GetChild(i);
                ScaleFurniture cf = child.GetComponent<ScaleFurniture>();
                if (cf != null)
                {
                    corners.Add(child);
                    if (left != cf.left && up != cf.up)
                    {
                        crossCorner = child;
                    }
                }
            }
            if (crossCorner != null)
            {
                // Offset to the opposite corner at the starting scale, used as the denominator for
                // later scale ratios.
                baseCornerScale = new Vector2(transform.position.x - crossCorner.position.x, transform.position.y - crossCorner.position.y);
            }
            else
            {
                Debug.LogWarning("Corner still null for " + furn + " child count: " + furn.childCount);
            }
        }
        else if(up && left)
        {
            // Only the top-left handle updates the furniture flip. Once the opposite corner passes
            // it on an axis, the furniture sprite is mirrored on that axis.
            if(crossCorner.position.x < transform.position.x)
            {
                furn.GetComponent<SpriteRenderer>().flipX = true;
            }
            else
            {
                furn.GetComponent<SpriteRenderer>().flipX = false;
            }
            if (crossCorner.position.y > transform.position.y)
            {
                furn.GetComponent<SpriteRenderer>().flipY = true;
            }
            else
            {
                furn.GetComponent<SpriteRenderer>().flipY = false;
            }
        }
        if (Input.GetMouseButtonUp(0) && scaling)
        {
            scaling = false;
            foreach (Transform child in corners)
            {
                // Puts every corner back under the furniture, the opposite corner included since
                // it is in the list, so they follow it again.
                child.parent = furn;
            }
        }
    }

    void FixedUpdate()
    {
        // Nothing moves when both axes are locked. With one lock the handle follows the mouse only
        // on the free axis.
        if (scaling && (!book.xLock || !book.yLock))
        {
            if(book.xLock)
            {
                transform.position = new Vector3(transform.position.x, mouse.position.y, transform.position.z);
            }
            else if (book.yLock)
            {
                transform.position = new Vector3(mouse.position.x, transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(mouse.position.x, mouse.position.y, transform.position.z);
            }
            // Ratio of the current offset to the starting offset. For example, a start of (-2, 1)
            // and a current offset of (-4, 1.5) give (2, 1.5). A corner dragged past the opposite
            // one makes a component negative.
            Vector2 s = new Vector2((transform.position.x - crossCorner.position.x) / baseCornerScale.x, 
                                    (transform.position.y - crossCorner.position.y) / baseCornerScale.y);
            scl = new Vector2(furn.position.x - transform.position.x, furn.position.y - transform.position.y);
            Vector3 center = (transform.position + crossCorner.position) / 2;
            Vector2 newScale = new Vector2(baseScale.x * s.x, baseScale.y * s.y);
            foreach (Transform child in corners)
            {
                ScaleFurniture childScaleFurn = child.GetComponent<ScaleFurniture>();
                // The corner in the same column takes this handle's x, and the corner in the same
                // row takes its y. This handle matches neither test, so it is left alone.
                if (childScaleFurn.left == left && childScaleFurn.up != up)
                {
                    child.position = new Vector3(transform.position.x, child.position.y, child.position.z);
                }
                if (childScaleFurn.up == up && childScaleFurn.left != left)
                {
                    child.position = new Vector3(child.position.x, transform.position.y, child.position.z);
                }
            }
            furn.position = new Vector3(center.x, center.y, furn.position.z);
            // Both axes take the smaller absolute ratio times baseScale. With baseScale (1, 1),
            // (2, 1.5) becomes (1.5, 1.5), so the aspect ratio holds and any mirroring comes only
            // from the flip flags.
            newScale = new Vector2(Mathf.Min(Mathf.Abs(newScale.x), Mathf.Abs(newScale.y)), Mathf.Min(Mathf.Abs(newScale.x),Mathf.Abs(newScale.y)));
            furn.localScale = new Vector3(Mathf.Abs(newScale.x), Mathf.Abs(newScale.y), furn.localScale.z);
        }
    }
}

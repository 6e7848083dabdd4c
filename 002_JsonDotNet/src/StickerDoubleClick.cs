/*
 * Handles clicks on a sticker. A press is ignored when the pointer is over UI inside "Screen
 * Canvas". Otherwise the sticker's DraggableSticker is selected, and two presses within 0.3
 * seconds count as a double click. The two recursive helpers walk up the hierarchy, by instance ID
 * or by name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class StickerDoubleClick : MonoBehaviour {

    float doubleClickStart;
    public Animator stickerUIAnim;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
    }

    /// <summary>
    /// Returns true when uniqueID belongs to this transform or any ancestor. pass lets the
    /// recursion continue from a given parent.
    /// </summary>
    bool checkAllParents(int uniqueID, Transform pass = null)
    {
        if(pass == null)
        {
            if(transform.GetInstanceID() == uniqueID)
            {
                return true;
            }
            else
            {
                if(transform.parent == null)
                {
                    return false;
                }
                else
                {
                    return checkAllParents(uniqueID, transform.parent);
                }
            }
        }
        else
        {
            if(pass.GetInstanceID() == uniqueID)
            {
                return true;
            }
            else
            {
                if (pass.parent == null)
                {
                    return false;
                }
                else
                {
                    return checkAllParents(uniqueID, pass.parent);
                }
            }
        }
    }

    /// <summary>
    /// The transform itself counts, not only its parents.
    /// </summary>
    bool hasParentWithName(string name, Transform t)
    {
        if(t.name == name)
        {
            return true;
        }
        else
        {
            if(t.parent == null)
            {
                return false;
            }
            else
            {
                return hasParentWithName(name, t.parent);
            }
        }
    }

    void OnMouseDown()
    {

        // Every UI element under the pointer is checked, and a hit inside "Screen Canvas" aborts
        // the click before selection.
        if( EventSystem.current.IsPointerOverGameObject() ){
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            
            pointer.position = Input.mousePosition;
            List<RaycastResult> hitObjects = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointer, hitObjects);
            
            foreach( RaycastResult result in hitObjects )
            {
                if (hasParentWithName("Screen Canvas", result.gameObject.transform))
                {
                    return;
                }
            }
        }
        
        
        // The object must have a DraggableSticker, or this throws.
        GetComponent<DraggableSticker>().OnMySelected();
        // doubleClickStart starts at 0, so a press within the first 0.3 seconds of play counts as
        // a double click.
        if (Time.time - doubleClickStart < 0.3f)
        {
            OnDoubleClick();
            // The reset to -1 stops a third quick press from counting as a second double click.
            doubleClickStart = -1;
        }
        else
        {
            doubleClickStart = Time.time;
        }
    }
    
    void OnDoubleClick()
    {
    }
}

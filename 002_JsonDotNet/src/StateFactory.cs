/*
 * Creates and copies the state nodes behind stickers. createStateWithPrefab maps a sticker prefab
 * to a new node type and gives it the next number from a shared static counter.
 * cloneStateFromSticker picks a copy routine by the sticker's head flag or name prefix and stores
 * the sticker's position in the copy. Copies keep the source's index rather than taking a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public static class StateFactory {

    /// <summary>
    /// Shared counter that starts at 1 and is raised before use, so the first index handed out is
    /// 2.
    /// </summary>
    public static int index = 1;

    /// <summary>
    /// Example: with index 5, the call sets it to 6 and returns 6.
    /// </summary>
    public static int ReturnAndIncrementIndex()
    {
        index++;
        return index;
    }

    public static StateNode createStateWithPrefab(GameObject prefab, StickerManager sm)
    {
        StateNode myState = null;
        // Prefabs are matched by reference, in this order; an unmatched prefab gives null and
        // leaves the counter unchanged.
        if (prefab == sm.dialogPrefab)
        {
            myState = new DialogStateNode();
        } else if (prefab == sm.choicePrefab)
        {
            myState = new ChoiceStateNode();
        } else if (prefab == sm.actionPrefab)
        {
            myState = new ActionStateNode();
        } else if (prefab == sm.ifPrefab)
        {
            myState = new IfStateNode();
        } else if (prefab == sm.endPrefab)
        {
            myState = new EndStateNode();
        } else if (prefab == sm.variableManager.worldVisualVariablePrefab)
        {
			myState = new VariableStateNode ();
			Debug.Log ("made variable state node");
        }
		else if (prefab == sm.variableManager.mathPrefab)
		{
			myState = new MathStateNode ();
		}
        if (myState != null)
        {
            myState.index = ReturnAndIncrementIndex();
        }
        return myState;
    }

    public static StateNode cloneStateFromSticker(GameObject sticker)
    {
        // Head stickers are copied as action stickers whatever their name; a name with none of the
        // listed prefixes gives null.
        if (sticker.GetComponent<DraggableSticker>().isHead || sticker.name.StartsWith("Action"))
        {
            ActionStateNode stickerState = (ActionStateNode)sticker.GetComponent<DraggableSticker>().state;
            // The position comes from the sticker's transform, and the conversion to Vector2 drops
            // z.
            return cloneActionState(stickerState, sticker.transform.position);
        }

        else if (sticker.name.StartsWith("Dialog"))
        {
            DialogStateNode stickerState = (DialogStateNode) sticker.GetComponent<DraggableSticker>().state;
            return cloneDialogState(stickerState, sticker.transform.position);
        }

        else if (sticker.name.StartsWith("Choice"))
        {
            ChoiceStateNode stickerState = (ChoiceStateNode)sticker.GetComponent<DraggableSticker>().state;
            return cloneChoiceState(stickerState, sticker.transform.position);
        }

        else if (sticker.name.StartsWith("If"))
        {
            IfStateNode stickerState = (IfStateNode)sticker.GetComponent<DraggableSticker>().state;
            return cloneIfState(stickerState, sticker.transform.position);
        }

        return null;
    }

    static DialogStateNode cloneDialogState(DialogStateNode stickerState, Vector2 pos)
    {

        // Copies content, owner and index; no other dialogue fields are copied.
        DialogStateNode state = new DialogStateNode(stickerState.content, stickerState.owner) { 
            index = stickerState.index,
            posX = pos.x,
            posY = pos.y
        };

        return state;
    }

    static ChoiceStateNode cloneChoiceState(ChoiceStateNode stickerState, Vector2 pos)
    {

        // Only the content string and index are passed in; the choices list and open-response flag
        // are not copied here.
        ChoiceStateNode state = new ChoiceStateNode(stickerState.content) { 
            index = stickerState.index,
            posX = pos.x, 
            posY = pos.y
        };

        return state;
    }

    static ActionStateNode cloneActionState(ActionStateNode stickerState, Vector2 pos)
    {
        // The parameters go into a new list, so editing the copy's list leaves the sticker's list
        // alone; a null pList throws ArgumentNullException.
        ActionStateNode state = new ActionStateNode(stickerState.actionTarget, stickerState.actionName) { 
            index = stickerState.index,
            pList = new List<string> (stickerState.pList), 
            posX = pos.x, 
            posY = pos.y
        };

        return state;
    }

    static IfStateNode cloneIfState(IfStateNode stickerState, Vector2 pos)
    {
        // Copies the condition parts and the false-branch target along with the index.
        IfStateNode state = new IfStateNode() {
            index = stickerState.index,
            nextF = stickerState.nextF,
            sym = stickerState.sym,
            left = stickerState.left,
            right = stickerState.right,
            posX = pos.x,
            posY = pos.y
        };

        return state;
    }

    /// <summary>
    /// These three create nodes without taking an index from the counter.
    /// </summary>
    public static StateNode createDialogNode () {
        return new DialogStateNode ();
    }

    public static StateNode createChoiceNode () {
        return new ChoiceStateNode ();
    }

    public static StateNode createActionNode () {
        return new ActionStateNode ();
    }
}

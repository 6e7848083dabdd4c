using UnityEngine;
using UnityEngine.UI;

public class StringNode : MonoBehaviour
{
    public bool els;
    public int index;
    public Line connectedLine;


    void OnMouseDown()
    {
        if (GameControl.canMakeLines)
        {
            DraggableSticker parent = GetParentWith("DraggableSticker", transform) as DraggableSticker;

            parent.isStringing = true;
            parent.drawLineOnMouse(this.gameObject, els);   // els or if string

            // This is exlusive to choices
            ChoiceSticker choice = parent.GetComponent<ChoiceSticker>();
            if (choice != null)
            {
                choice.choiceIndex = index;
            }

        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    // GetParentWith returns the FIRST object with a component of name "type" up the hierarchy tree, or null if none are found  
    public Component GetParentWith(string type, Transform stack)
    {
        if (stack == null)
        {
            return null;
        }
        Component com = stack.GetComponent(type);
        if (com != null)
        {
            return com;
        }
        else
        {
            return GetParentWith(type, stack.parent);
        }
    }


    public void SetContent(string content)
    {
        DraggableSticker parent = GetParentWith("DraggableSticker", transform) as DraggableSticker;
        ChoiceStateNode node = parent.state as ChoiceStateNode;
        node.choices[index].content = content;
    }

    public void SetInputFieldContent(string content, bool once = false)
    {
        transform.parent.GetComponentInChildren<InputField>().text = content;
        transform.parent.GetComponentInChildren<Toggle>().isOn = once;
    }

    public void Disconnected()
    {

    }

}

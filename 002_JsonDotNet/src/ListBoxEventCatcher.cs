/*
 * Forwards every pointer press, release and drag event this UI object receives straight to the
 * assigned ListBox, so that the ListBox handles input that lands on this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ListBoxEventCatcher : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Must be assigned before any input arrives, because every handler calls into it without a
    /// check.
    /// </summary>
    public ListBox listBox;

    public void OnPointerDown(PointerEventData data)
    {
        listBox.OnPointerDown(data);
    }

    public void OnPointerUp(PointerEventData data)
    {
        listBox.OnPointerUp(data);
    }

    public void OnBeginDrag(PointerEventData data)
    {
        listBox.OnBeginDrag(data);
    }

    public void OnDrag(PointerEventData data)
    {
        listBox.OnDrag(data);
    }

    public void OnEndDrag(PointerEventData data)
    {
        listBox.OnEndDrag(data);
    }
}

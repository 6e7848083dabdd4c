/*
 * Lets authors reorder layers by dragging list entries. A grabbed entry is lifted out of the
 * content panel and follows the mouse vertically each frame. On release, every entry is sorted by
 * screen height and rebuilt into the content panel. The sorted order then drives one moveToBack
 * call per entry on the book, so the list and the scene layers are rebuilt together.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdjustmentPanelManager : MonoBehaviour {

    public GameObject contentPanel;
    private GameObject layerItem;
    public BookNavigation book;


    public static AdjustmentPanelManager instance;

    void Start()
    {
        // Set in Start, so calls that reach instance before this component has started find it
        // null.
        instance = this;
    }

    void Update()
    {
        if(layerItem != null)
        {
            layerItem.transform.position = new Vector3(layerItem.transform.position.x,Input.mousePosition.y,layerItem.transform.position.z);
            if(Input.GetMouseButtonUp(0))
            {
                PlacedLayerItem();
            }
        }
    }

    public void GrabbedLayerItem(GameObject item)
    {
        layerItem = item;
        // Parenting the entry to this panel as the last sibling takes it out of the content
        // panel's children and draws it above them while it is dragged.
        layerItem.transform.parent = this.transform;
        layerItem.transform.SetAsLastSibling();
        BookNavigation.instance.GrabbedGO(item.GetComponent<SceneCreatorItemListEntry>().item,false);
        BookNavigation.instance.placedGameObject();
    }

    public void PlacedLayerItem()
    {
        List<GameObject> sortableList = new List<GameObject>();
        sortableList.Add(layerItem);

        for(int i=0; i<contentPanel.transform.childCount; i=i+1)
        {
            sortableList.Add(contentPanel.transform.GetChild(i).gameObject);
        }

        if(sortableList.Count > 1)
        {
            // Sorts by descending y, so entries higher on screen come first: y values 300, 100,
            // 200 become 300, 200, 100.
            sortableList.Sort(delegate(GameObject x, GameObject y) {
                if(x.transform.position.y == y.transform.position.y)
                    return 0;


                if(x.transform.position.y < y.transform.position.y)
                    return 1;

                return -1;
            });
        }

        foreach(GameObject item in sortableList)
        {
            // Re-adding each entry as the last sibling in sorted order rebuilds the content panel
            // from top to bottom.
            item.transform.SetParent(contentPanel.transform);
            item.transform.SetAsLastSibling();
            book.adjustingObject = item.GetComponent<SceneCreatorItemListEntry>().item;
            book.moveToBack();
        }

        layerItem = null;
    }







}

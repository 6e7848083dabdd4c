/*
 * Fills this object's Dropdown with owner entries from the scripting panel and shows the image of
 * a selected option in displayImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopulateFromLoadedScript : MonoBehaviour {
    Dropdown menu;
    public Image displayImage;

    // Use this for initialization
    void Start () {
        menu = transform.GetComponent<Dropdown>();
    }

    // Update is called once per frame
    void Update () {
        // Retried each frame while the menu has at most one option.
        if (menu.options.Count <= 1)
        {
            ScriptorControl.instance.panel.initOwnerList(menu, false);
        }
    }

    public void ShowImage(int index)
    {
        displayImage.sprite = menu.options[index].image;
    }
}

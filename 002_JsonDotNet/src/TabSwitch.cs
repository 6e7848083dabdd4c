/*
 * Switches the Tab image between the create and manage sprites; Awake starts it on create, and
 * ChangeTabOnOffImage(true) selects create while false selects manage.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabSwitch : MonoBehaviour {

    public GameObject Tab;
    public Sprite create;
    public Sprite manage;

    void Awake()
    {
        Tab.GetComponent<Image>().sprite = create;
    }

    public void ChangeTabOnOffImage(bool change)
    {
        if (change)//create
        {
            Tab.GetComponent<Image>().sprite = create;
        }
        else //manage
        {
            Tab.GetComponent<Image>().sprite = manage;
        }
    }
}

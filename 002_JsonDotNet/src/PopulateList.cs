/*
 * Fills a ListBox or a Dropdown with the scene titles saved for the current project, showing the
 * scriptor's save slot as "None". setScene and setScriptor request a reload that Update performs
 * on its next frame. While the dropdown's open list exists, dragging is paused on the sticker (or
 * on the main camera when there is none), and it resumes once the list closes. Every frame, isSet
 * is mirrored to SceneSaveLoad.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopulateList : MonoBehaviour {

    public bool scriptor = false;
    public bool scene = false;
    Dropdown dropdown;

    public DraggableSticker ds;

    private bool isSet = false;

    List<String> list;

    bool once = false;

    public void Awake()
    {
        list = new List<String>();

    }

    public List<String> PopulatedList() {
        return list;
    }

    public void Update()
    {
        // Each flag is cleared after one load, so a request triggers one loadList call whether or
        // not isSet becomes true.
        if (!isSet)
        {
            if (scriptor)
            {
                loadList();
                scriptor = false;
            }

            if (scene)
            {
                loadList();
                scene = false;
            }
        }

        // "Dropdown List" is the child a Unity Dropdown creates while it is open, so its presence
        // means the menu is showing.
        if (transform.FindChild("Dropdown List") != null)
        {
            if (ds != null) {
                ds.StopDragging();
            }
            else
            {
                Camera.main.GetComponent<CameraZoom>().canDrag = false;

            }
            
            // once remembers that dragging was stopped, so it is restored just once after the list
            // closes.
            once = true;
        }
        else if (once)
        {
            if (ds != null) {
                ds.StartDragging();
            }
            else
            {
                Camera.main.GetComponent<CameraZoom>().canDrag = true;
            }
            once = false;
        }

        SceneSaveLoad.instance.isSet = isSet;

    }

    public void setScene()
    {
        scene = true;
        scriptor = false;
        isSet = false;
    }

    public void setScriptor()
    { 
        scene = false;
        scriptor = true;
        isSet = false;
    }

    //Gets selected option by string
    public string selectedOption()
    {
        // Returns the text of the current option, or "none" when there is no Dropdown.
        if (transform.GetComponent<Dropdown>() != null)
            return transform.GetComponent<Dropdown>().options[transform.GetComponent<Dropdown>().value].text;
        else 
            return "none";
    }

	public void SetSelected(int index) 
	{
		if (transform.GetComponent<Dropdown> () != null) {
			transform.GetComponent<Dropdown> ().value = index;
		}
	}

    public void loadList()
    {
        list.Clear();
        List<SceneInfo> scriptList;
        scriptList = SaveToPrefs.grabSceneInfoList(GameControl.instance.projectName);

        for(int i = 0; i < scriptList.Count; i++)
        {
            // Substituting "None" instead of skipping keeps each entry at the same index as in
            // scriptList.
            if (scriptList[i].title != SceneSaveLoad.scriptorSaveName) {
                list.Add(scriptList[i].title);
            }
            else
            {
                list.Add("None");
            }
        }
        ListBox listbox = gameObject.GetComponent<ListBox>();
        if (listbox != null)
        {
            // An empty list leaves the ListBox untouched and isSet false.
            if (list.Count > 0)
            {
                listbox.Reset();
                listbox.SetOptions(list.ToArray());
                isSet = true;
            }
        }
        else
        {
            // The Dropdown path replaces the options even when the list is empty and does not set
            // isSet.
            dropdown = gameObject.GetComponent<Dropdown>();

            dropdown.ClearOptions();

            List<Dropdown.OptionData> newItems = new List<Dropdown.OptionData>();

            foreach (string s in list)
            {
                Dropdown.OptionData dropDownOptionData = new Dropdown.OptionData(s);
                newItems.Add(dropDownOptionData);
            }

            dropdown.AddOptions(newItems);

        }
    }

}

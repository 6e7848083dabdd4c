/*
 * Fills a panel with one button per file found in each configured folder, labelled with a
 * simplified file name. Each time the panel is enabled it lists the folders through SceneSaveLoad.
 * A button whose label already exists is reactivated rather than duplicated. New buttons are
 * stacked downwards. Disabling destroys every child and empties the list, so the next enable
 * rebuilds all buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollPanel : MonoBehaviour {

    public bool loadFromAssetPath;

    /// <summary>
    /// LoadFrom replaces this with a single folder, which takes effect on the next OnEnable.
    /// </summary>
    public string[] folders;

    public GameObject buttonPrefab;

    public List<Button> buttons;

    private List<string> buttonNames;

    string[] bNames;


    void OnEnable ()
    {
        foreach (string f in folders)
        {
            string path = f;
            if (loadFromAssetPath)
            {
                path = Application.streamingAssetsPath + "/" + f;
            }
            bNames = SceneSaveLoad.LoadAllNamesInFolder(path);
            
            if (buttons == null)
            {
                buttons = new List<Button>();
            }
            // Recreated for each folder, so only the last folder's names remain afterwards.
            buttonNames = new List<string>();

            foreach (string name in bNames)
            {
                // Removes the streaming-assets prefix, the folder name and forward slashes. Files
                // with ".meta" in the name are skipped.
                string fileName = name.Replace(Application.streamingAssetsPath, string.Empty)
                    .Replace(f, string.Empty).Replace("/", string.Empty);
                if (fileName.Contains(".meta")) {
                    continue;
                }
                // Drops backslashes and the ".json" extension, so "Intro.json" becomes "Intro".
                string simplified = fileName.Replace("\\", string.Empty)
                    .Replace(".json", string.Empty)
                    .Replace("/Scenes", string.Empty)
                    .Replace(path, string.Empty)
                    .Replace("/Scriptor", string.Empty);
                buttonNames.Add(simplified);
                bool existFlag = false;
                
                foreach(Button existingButton in buttons)
                {
                    // A match is by the text of the button's first child, and that child must
                    // carry a Text component.
                    if(existingButton.transform.GetChild(0).GetComponent<Text>().text == simplified)
                    {
                        existFlag = true;
                        if (name.Contains("/Scriptor/"))
                        {
                            existingButton.tag = "Scriptor";
                        }
                        existingButton.gameObject.SetActive(true);
                    }
                }

                if (!existFlag)
                {
                    GameObject newButton = GameObject.Instantiate(buttonPrefab);
                    newButton.transform.GetChild(0).GetComponent<Text>().text = simplified;
                    newButton.name = simplified;
                    // New buttons are tagged with the folder name. Only reused buttons can be
                    // retagged "Scriptor".
                    newButton.tag = f;
                    Button b = newButton.GetComponent<Button>();
                    newButton.SetActive(true);

                    newButton.transform.parent = transform;
                    // Each button goes 35 units below the previous one, starting at y=170. With
                    // three buttons already, the fourth lands at y=65.
                    newButton.transform.localPosition = new Vector3(10, 170 - 35 * buttons.Count, 1);
                    newButton.transform.localScale = new Vector3(1, 1, 1);
                    buttons.Add(b);


                }
            }
        }
        
    }

    void OnDisable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Destroy(child.gameObject);
        }
        // Destroy takes effect at the end of the frame, but the list is emptied now, so OnEnable
        // cannot match stale buttons.
        buttons.Clear();
    }

    public void LoadFrom(string folderName)
    {
        folders = new string[1];
        folders[0] = folderName;
    }
	
	void Update ()
    {
		
	}
}

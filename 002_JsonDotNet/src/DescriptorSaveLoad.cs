/*
 * Saves and loads scene descriptors as indented JSON under streamingAssets/Descriptions. The
 * static description is the shared current descriptor, and it is kept in step with
 * IteratorUtilities each frame. Saving can also start one coroutine per listed script, which
 * rewrites that script's saved states so they point at the new descriptor file. Loading by name
 * runs asynchronously through a file URL. Loading an object in memory is immediate.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using Newtonsoft.Json;

public class DescriptorSaveLoad : MonoBehaviour {
	/// <summary>
	/// Holds the file name written by the last save. loadScript stamps this name into each script's
	/// states.
	/// </summary>
	private static string descriptorFileName;
    public static DescriptorSaveLoad instance;

	
	public SaveInput input;
    public static Descriptor description;
    public bool updateScripts;
    public TakeScreenShot screenShotShower;

	// Use this for initialization
	void Start () {
        instance = this;
		descriptorFileName = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
        // When another scene raises the load flag, the descriptor it left in IteratorUtilities is
        // loaded here, and the flag is cleared so this happens only once.
        if (SceneSaveLoad.loadDescription)
        {
            description = IteratorUtilities.description;
            LoadDescriptor(description);
            SceneSaveLoad.loadDescription = false;
        }

        // Written back every frame so IteratorUtilities always sees the current descriptor.
        IteratorUtilities.description = description;
	}
	
	public void Save ()
	{
		SaveDescriptor(input.des);
	}

	public void LoadDescriptor(Descriptor d)
	{
		
		description = d;
		if(input != null && d != null)
		{
			input.des = d;
			input.LoadFromFile(d);
		}
	}

    /// <summary>
    /// Re-saves the current descriptor. Nothing happens while none is loaded.
    /// </summary>
    public void UpdateDescriptor()
    {
        if(description != null)
        {
            SaveDescriptor(description);
        }
    }

	public void SaveDescriptor(Descriptor des)
	{

		string json = JsonConvert.SerializeObject(des, Formatting.Indented);
		
		// Spaces are stripped from the name, so "My Scene" saves as "MyScene.json". An existing
		// file with that name is overwritten.
		string saveName = des.name.Replace(" ",string.Empty) + ".json";
		
		Directory.CreateDirectory(Application.streamingAssetsPath + "/Descriptions");
		File.WriteAllText(Path.Combine(Application.streamingAssetsPath + "/Descriptions",saveName),json);
		
		Debug.Log("wrote new file to " + saveName);
		descriptorFileName = saveName;
        if (updateScripts)
        {
            foreach (string scriptLocation in des.scriptNames)
            {
                // Started by method name, so the string must match the coroutine's name exactly.
                StartCoroutine("loadScript", scriptLocation);
            }
        }
	}
	
	// load a descriptor
	public void LoadDescriptor(string fileName)
	{
		StartCoroutine("loadDescription",fileName);
	}

    public IEnumerator loadScript(string fileName)
    {
        // Backslashes are made forward slashes and the folder parts are removed, so the name can
        // be rebuilt under /Scriptor/.
        fileName = fileName.Replace( "\\","/" ).Replace( "/Scenes/", string.Empty ).Replace( "/Scriptor/", string.Empty );
        // Start a download of the given URL

        string path = "file:///" + Application.streamingAssetsPath + "/Scriptor/" + fileName + ".json";
		
		WWW data = new WWW(path);
		
		// wait until the download is done
		yield return data;
		
		SceneStates states = (JsonConvert.DeserializeObject<SceneSavedStates>(SaveToPrefs.grabSceneByName(GameControl.instance.projectName, fileName).jsonText ?? data.text)).ToSceneStates();
        // Ties the script's states to the descriptor file that was just saved.
        states.descriptorName = descriptorFileName;
        states.makeJson(fileName);
    }

    public IEnumerator loadDescription(string fileName)
    {
        // Normalises a path such as "/Descriptions/MyScene.json" to "MyScene", so full paths and
        // bare names both resolve.
        fileName = fileName.Replace("\\", "/").Replace("/Scenes/", string.Empty).Replace("/Scriptor/", string.Empty).Replace("/Descriptions/", string.Empty).Replace(".json", string.Empty);
        // Start a download of the given URL

        string path = "file:///" + Application.streamingAssetsPath + "/Descriptions/" + fileName + ".json";

        WWW data = new WWW(path);

        // wait until the download is done
        yield return data;

        Descriptor des = JsonConvert.DeserializeObject<Descriptor>(data.text);
        if (instance.input != null)
            instance.input.LoadFromFile(des);

        description = des;

        // A screenshot is shown only when the descriptor carries one.
        if(description.screenshot != null)
        {
            screenShotShower.ShowScreenshot(description);
        }

        IteratorUtilities.description = description;
    }
}

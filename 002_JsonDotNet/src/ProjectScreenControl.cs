/*
 * Runs the project screen for one project. Start loads saved data, picks the project (falling back
 * to the first saved one), fills the title and description, and builds one button per scene
 * followed by a single new-scene button. Scene buttons call back into the hit, duplicate and
 * delete methods: edits go through SaveToPrefs and end in populateScenes, which rebuilds every
 * button, refreshes the initial-scene dropdown and saves to disk. Opening or playing a scene
 * instead sets static flags on SceneSaveLoad and AllSceneProps and then loads another Unity scene.
 * Deletes first show a confirm panel, which is handed the matching reallyDelete method as its
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ProjectScreenControl : MonoBehaviour {
    public RectTransform mainCanvas;
    public string projectName;
    public Text titleText;
    public InputField titleInput, descriptionInput;
    public Dropdown initialSceneDropdown;
	public List<SceneButtonControl> sceneButtonList;
    public RectTransform buttonHolder;
    public ScrollRect scrollRect;
	
	// Use this for initialization
	void Start () {
        // Runs before any SaveToPrefs lookup below, since those read its project lists.
        SaveToPrefs.setIt();
        projectName = GameControl.instance.projectName;
        // With no project chosen in GameControl, the first saved project is used; an empty project
        // list throws at this index.
        if ( projectName == null || projectName == string.Empty){
            projectName = SaveToPrefs.projectList[0].title;
        }
        titleText.text = projectName;
        titleInput.text = projectName;
        SaveToPrefs.editedProjectNow( projectName);
        descriptionInput.text = SaveToPrefs.grabProjectByName(projectName).description;
		populateScenes();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            hitBackButton ();
        }
	}

	/// <summary>
	/// Destroys each button's GameObject as well as its list entry, so a rebuild does not stack new
	/// buttons next to old ones.
	/// </summary>
	void clearIt(){
		if (sceneButtonList != null) {
			while (sceneButtonList.Count > 0) {
                Destroy( sceneButtonList[0].gameObject);
                sceneButtonList.RemoveAt(0);
			}
		}
	}

	public void populateScenes(){
		clearIt ();
		// Scene buttons come first in saved order and the new-scene button last;
		// populateInitialSceneDropdown depends on that order.
		sceneButtonList = new List<SceneButtonControl> ();
        // grab list

        List<SceneInfo> infoList = SaveToPrefs.grabSceneInfoList( projectName);


		float runX = 0f;
		float sqWidth = 205;
        SceneButtonControl sbc;
		for (int i = 0; i < infoList.Count; i++) {				
			sbc = createSceneButton ( infoList[i]);
			sceneButtonList.Add (sbc);
		}

        sbc = createNewSceneButton ();
        sceneButtonList.Add (sbc);

        populateInitialSceneDropdown();
        // Every rebuild also writes all saved data to disk, so each edit that ends here is
        // persisted.
        SaveToPrefs.saveAllToDisk();
	}

	/// <summary>
	/// Loads the scene-button prefab from Resources and parents it under buttonHolder; the scale is
	/// reset to one because SetParent keeps the world scale and would otherwise alter the local
	/// scale under a scaled canvas.
	/// </summary>
	public SceneButtonControl createSceneButton( SceneInfo mySI){
        GameObject newButton = Instantiate( Resources.Load("UI/SceneButton")) as GameObject;
        SceneButtonControl sbc = newButton.GetComponent<SceneButtonControl> ();
        sbc.myRect.SetParent (buttonHolder);
        newButton.SetActive (true);
        newButton.transform.localScale = Vector3.one;
        sbc.psc = this;
		sbc.setMe ( mySI.title, mySI.lastEdit, mySI.thumbnail);
		return sbc;
	}

    /// <summary>
    /// setMe is not called here; SceneButtonControl.hitMe treats a button with no title text as the
    /// new-scene button.
    /// </summary>
    public SceneButtonControl createNewSceneButton(){
        GameObject newButton = Instantiate( Resources.Load("UI/NewSceneButton")) as GameObject;
        SceneButtonControl sbc = newButton.GetComponent<SceneButtonControl> ();
        sbc.myRect.SetParent (buttonHolder);
        newButton.SetActive (true);
        newButton.transform.localScale = Vector3.one;
        sbc.psc = this;
        return sbc;
    }

    private void centerOnScene( string sceneName){
        for ( int i = sceneButtonList.Count - 1; i >= 0; i--){
            if ( sceneButtonList[i].titleText != null && sceneButtonList[i].titleText.text == sceneName){
                break;
            }
        }
    }

	/// <summary>
	/// Marks the project as edited before leaving for the title screen.
	/// </summary>
	public void hitBackButton(){
        SaveToPrefs.editedProjectNow( projectName);
		SceneManager.LoadScene ( "titleScreen");
	}

    /// <summary>
    /// When SaveToPrefs refuses the new title, the input reverts and nothing else changes; on
    /// success the local name, GameControl's name and the header all switch, so later screens use
    /// the new title.
    /// </summary>
    public void projectTitleSet(){
        
        if ( ! SaveToPrefs.changeProjectTitle( projectName, titleInput.text)){
            titleInput.text = projectName;
            return;
        }
        projectName = titleInput.text;
        GameControl.instance.projectName = projectName;
        titleText.text = projectName;
    }

    public void projectDescriptionSet(){
        SaveToPrefs.changeProjectDescription( projectName, descriptionInput.text);
    }

    /// <summary>
    /// Lists every button title except the last, which is the new-scene button. The selected index
    /// comes from SaveToPrefs, so it matches only because buttons follow the saved scene order:
    /// with scenes A, B, C and initial scene B, the value is 1 and B is shown.
    /// </summary>
    public void populateInitialSceneDropdown(){
        initialSceneDropdown.ClearOptions ();
        List<string> scenes = new List<string> ();
        for ( int i = 0; i < sceneButtonList.Count - 1; i++){
            scenes.Add( sceneButtonList[i].titleText.text);
        }
        string chosenScene = SaveToPrefs.grabProjectByName( projectName).initialSceneName;

        initialSceneDropdown.AddOptions ( scenes);
        initialSceneDropdown.value = SaveToPrefs.grabSceneIntByName( projectName, chosenScene);
        initialSceneDropdown.RefreshShownValue ();
    }

    public void initialSceneDropDownChanged(){
        // The caption text is the title of the chosen scene, so the initial scene is stored by
        // name.
        SaveToPrefs.changeProjectInitialScene( projectName, initialSceneDropdown.captionText.text);
    }

    /// <summary>
    /// Shows a confirm panel over the whole canvas and hands it the project name with
    /// reallyDeleteProject as the callback.
    /// </summary>
    public void hitDeleteProject(){
        //set up a confirm window

        GameObject newConfirm = Instantiate( Resources.Load("UI/ConfirmPanel")) as GameObject;

        RectTransform myRT = newConfirm.GetComponent<RectTransform> ();
        myRT.SetParent (mainCanvas);
        // Zero offsets make the panel span exactly its anchor rectangle inside mainCanvas.
        myRT.offsetMax = Vector2.zero;
        myRT.offsetMin = Vector2.zero;
        newConfirm.SetActive (true);
        newConfirm.transform.localScale = Vector3.one;
        ConfirmPanelControl cpc = newConfirm.GetComponent<ConfirmPanelControl> ();
        cpc.showIt ( projectName, reallyDeleteProject);

    }

    /// <summary>
    /// Deletes the project named by the confirm panel and then returns to the title screen, since
    /// this screen's project is gone.
    /// </summary>
    public void reallyDeleteProject( string withString){
        ProjectInfo toDelete = SaveToPrefs.grabProjectByName (withString);
        SaveToPrefs.deleteProject ( toDelete);
        SceneManager.LoadScene ( "titleScreen");
    }

    /// <summary>
    /// Static fields outlive a Unity scene load, so these flags are set before LoadScene for
    /// sceneCreator to read once it starts.
    /// </summary>
    public void hitThisScene_layout( string sceneName){
        Debug.Log ( "layout this Scene " + sceneName);

        SaveToPrefs.editedSceneNow ( projectName, sceneName);
        GameControl.instance.sceneName = sceneName;
        SceneSaveLoad.scriptorSaveName = sceneName;
        SceneSaveLoad.loadScriptOnStart = true;
        SceneSaveLoad.isSceneLoaded = false;
        AllSceneProps.initialized = false;
        SceneManager.LoadScene ( "sceneCreator");

    }

    /// <summary>
    /// Same as the layout path, but also clears dontLoadAssets before opening the scriptor scene.
    /// </summary>
    public void hitThisScene_scriptor( string sceneName){
        Debug.Log ( "script this Scene " + sceneName);

        SaveToPrefs.editedSceneNow ( projectName, sceneName);
        GameControl.instance.sceneName = sceneName;
        SceneSaveLoad.scriptorSaveName = sceneName;
        SceneSaveLoad.loadScriptOnStart = true;
        SceneSaveLoad.isSceneLoaded = false;
        SceneSaveLoad.dontLoadAssets = false;
        AllSceneProps.initialized = false;
        SceneManager.LoadScene ( "scriptor");
    }

    /// <summary>
    /// Unlike the edit paths, playing does not call editedSceneNow, and it sets extra loading flags
    /// for ScenarioRunner.
    /// </summary>
    public void hitThisScene_play( string sceneName){
         Debug.Log ( "play this Scene " + sceneName);
        GameControl.instance.sceneName = sceneName;
        GameControl.transitionText = null;
        SceneSaveLoad.scriptorSaveName = sceneName;
        SceneSaveLoad.setScriptorName = true;
        SceneSaveLoad.loadSceneOnStart = true;
        SceneSaveLoad.isSceneLoaded = false;
        SceneSaveLoad.doneLoading = false;
        SceneSaveLoad.loadScriptOnStart = true;
        AllSceneProps.initialized = false;
        SceneManager.LoadScene ( "ScenarioRunner");
    }

    /// <summary>
    /// Uses the same confirm-panel setup as project deletion, with reallyDeleteScene as the
    /// callback.
    /// </summary>
    public void deleteThisScene( string sceneName){
        Debug.Log ( "delete this scene " + sceneName);

        GameObject newConfirm = Instantiate( Resources.Load("UI/ConfirmPanel")) as GameObject;

        RectTransform myRT = newConfirm.GetComponent<RectTransform> ();
        myRT.SetParent (mainCanvas);
        myRT.offsetMax = Vector2.zero;
        myRT.offsetMin = Vector2.zero;
        newConfirm.SetActive (true);
        newConfirm.transform.localScale = Vector3.one;
        ConfirmPanelControl cpc = newConfirm.GetComponent<ConfirmPanelControl> ();
        cpc.showIt ( sceneName, reallyDeleteScene);

    }

    /// <summary>
    /// Looks up the scene by name, deletes it, then rebuilds the buttons and dropdown.
    /// </summary>
    public void reallyDeleteScene( string sceneName){
        SceneInfo si = SaveToPrefs.grabSceneByName( projectName, sceneName);
        SaveToPrefs.deleteScene (projectName, si);
        populateScenes();
    }

    /// <summary>
    /// The copy goes right after the original: an original at index 2 gives sceneIndex 3. Its title
    /// comes from getDuplicateSceneName before it is added.
    /// </summary>
    public void duplicateThisScene( string sceneName){
        Debug.Log ( "duplicate this Scene " + sceneName);
        SceneInfo si = SaveToPrefs.grabSceneByName( projectName, sceneName);
        int sceneIndex = 1 + SaveToPrefs.grabSceneIntByName( projectName, sceneName);
        si.title = SaveToPrefs.getDuplicateSceneName( projectName, si.title);
        SaveToPrefs.addScene( projectName, si, sceneIndex);
        populateScenes();
    }

	/// <summary>
	/// The new scene takes a default name from SaveToPrefs and its data from the DefaultScene text
	/// asset in Resources, then the list is rebuilt.
	/// </summary>
	public void hitNewScene(){
		Debug.Log ("hit new project");
        string sceneName = SaveToPrefs.getDefaultSceneName( projectName);
        string bkgrd = "Background9";
        string dataString = "{\"dictNodes\": {},\"scene\": {\"name\": \"" + sceneName + ",\"background\": \"" + bkgrd + "\",\"furniture\": []},\"customVariables\": {\"variables\": []},\"started\": false,\"startedVari\": false}\"";
        dataString = string.Empty;
        TextAsset defAsset = Instantiate(Resources.Load("DefaultScene")) as TextAsset;
        SceneInfo si = SaveToPrefs.createScene( sceneName, defAsset.text);
        SaveToPrefs.addScene( projectName, si);
        populateScenes();
	}
}

/// <summary>
/// Title screen control.
/// 
/// Title screen allows user to create and modify scenarios.
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the handlers that open, play, delete, duplicate and create projects, and rebuilds the
/// project buttons from SaveToPrefs after each change; every button is given this control in tsc.
/// </summary>
public class TitleScreenControl : MonoBehaviour {

	//reference to parent canvas
	public RectTransform mainCanvas;

	//reference to project buttons
	public List<ProjectButtonControl> projectButtonList;

	//put the project bottons in this rect
	public RectTransform buttonHolder;

	//for centering on a selected scenario
	public ScrollRect scrollRect;

	//button for quitting PlayScriptor
	public GameObject quitButton;


	// Use this for initialization
	void Start() {
		//make sure all the player prefs are correct
		SaveToPrefs.setIt();

		//fill the scroll view with project buttons
		populateProjects();

		quitButton.SetActive(true);
	}


	// Update is called once per frame
	void Update() {
		if(Input.GetKeyDown(KeyCode.Space)) {
			centerOnProject("Day in the Park");
		}
	}

	//we hit the quit Button
	public void quitHit() {
		Application.Quit();
	}

	//clear out the list of scenario buttons
	private void clearIt() {
		if(projectButtonList!=null) {
			// Destroys each button's object before dropping it from the list, front first, until
			// the list is empty; a null list is skipped.
			while(projectButtonList.Count>0) {
				Destroy(projectButtonList[0].gameObject);
				projectButtonList.RemoveAt(0);
			}
		}
	}


	/// <summary>
	/// Rebuilds from scratch: one button per stored ProjectInfo in list order, then the new-project
	/// button last, so 3 projects give 4 buttons with the new one at index 3.
	/// </summary>
	public void populateProjects() {
		clearIt();

		projectButtonList = new List<ProjectButtonControl>();



		//go through the list and instantiate.

		List<ProjectInfo> allTheirInfo = SaveToPrefs.grabProjectInfoList();


		float dx = 0;
		float width = 205;

		for(int i = 0;i<allTheirInfo.Count;i++) {
			ProjectButtonControl pbc = createProjectButton(allTheirInfo[i]);
			projectButtonList.Add(pbc);
		}

		ProjectButtonControl pbc2 = createNewProjectButton();
		projectButtonList.Add(pbc2);


		// Every rebuild writes all prefs to disk, so delete, duplicate and new-project changes are
		// saved because each ends by calling populateProjects.
		SaveToPrefs.saveAllToDisk();
	}

	/// 
	/// create a new scenario control to pass the info to
	///
	/// returns the new sc button
	/// 
	public ProjectButtonControl createProjectButton(ProjectInfo myPI) {
		GameObject go = Instantiate(Resources.Load("UI/ProjectButton")) as GameObject;
		ProjectButtonControl pbc = go.GetComponent<ProjectButtonControl>();
		// SetParent keeps world scale by default, so localScale is reset to one below to undo the
		// parent's scaling.
		pbc.myRect.SetParent(buttonHolder);
		go.SetActive(true);
		go.transform.localScale = Vector3.one;
		pbc.tsc = this;
		pbc.setMe(myPI.title, myPI.lastEdit, myPI.getThumbnail());

		return pbc;
	} 

	/// <summary>
	/// Same setup as createProjectButton but from another prefab and without setMe, so no title,
	/// date or thumbnail is passed.
	/// </summary>
	public ProjectButtonControl createNewProjectButton() {
		GameObject go = Instantiate(Resources.Load("UI/NewProjectButton")) as GameObject;
		ProjectButtonControl pbc = go.GetComponent<ProjectButtonControl>();
		pbc.myRect.SetParent(buttonHolder);
		go.SetActive(true);
		go.transform.localScale = Vector3.one;
		pbc.tsc = this;


		return pbc;
	}

	//go find and center this scenario button
	private void centerOnProject(string projName) {

		for(int i = projectButtonList.Count-1;i>=0;i--) {
			if(projectButtonList[i].titleText != null && projectButtonList[i].titleText.text == projName) {
				break;
			}
		}
	}


	///
	/// go to a scenario
	/// 
	public void hitThisProject(string projName) {
		Debug.Log("hit this project "+projName);
		// Set on the GameControl singleton before the scene change, so the value is in place when
		// the next scene loads.
		GameControl.instance.projectName = projName;
		SceneManager.LoadScene("projectScreen");
	}

	///
	/// play a scenario immediately
	/// 
	public void playThisProject(string projName) {
		Debug.Log("play this project "+projName);
		GameControl.instance.projectName = projName;


		ProjectInfo pi = SaveToPrefs.grabProjectByName(projName);

		/*
		 * if there is no default playScene, we have to go to the project screen.
		 */
		if(pi.initialSceneName == string.Empty || pi.sceneList.Count == 0) {
			hitThisProject(projName);
		} else {
		  
		  

			string sceneName = pi.initialSceneName;
			GameControl.instance.sceneName = sceneName;
			GameControl.transitionText = null;
			// These statics keep their values across SceneManager.LoadScene, which is how the
			// chosen scene and load flags reach ScenarioRunner.
			SceneSaveLoad.scriptorSaveName = sceneName;
			SceneSaveLoad.setScriptorName = true;
			SceneSaveLoad.loadSceneOnStart = true;
			SceneSaveLoad.isSceneLoaded = false;
			SceneSaveLoad.doneLoading = false;
			SceneSaveLoad.loadScriptOnStart = true; 

			AllSceneProps.initialized = false;


			SceneManager.LoadScene("ScenarioRunner");
		}
	}

	public void deleteThisProject(string projName) {

		GameObject panelMain = Instantiate(Resources.Load("UI/ConfirmPanel")) as GameObject;
		

		RectTransform rt = panelMain.GetComponent<RectTransform>();
		rt.SetParent(mainCanvas);
		rt.offsetMax = Vector2.zero;
		rt.offsetMin = Vector2.zero;
		panelMain.transform.localScale = Vector3.one;
		panelMain.SetActive(true);
		// Deletion is handed to reallyDeleteProject as a callback instead of happening here.
		panelMain.GetComponent<ConfirmPanelControl>().showIt(projName,reallyDeleteProject);
	}


	public void reallyDeleteProject(string projName) {
		Debug.Log("delete this project "+projName);
		ProjectInfo pi = SaveToPrefs.grabProjectByName(projName);
		SaveToPrefs.deleteProject(pi);

		populateProjects();
	}

	public void duplicateThisProject(string projName) {
		Debug.Log("duplicate this project "+projName);

		ProjectInfo pi = SaveToPrefs.grabProjectByName(projName);
		// One past the original's index, so the copy lands right after it; an original at index 2
		// gives spot 3.
		int spot = SaveToPrefs.grabProjectIntByName(projName)+1;


		pi.title = SaveToPrefs.getDuplicateProjectName(pi.title);


		// Copies into a new list, so adding or removing scenes on the copy leaves the original's
		// list unchanged.
		List<SceneInfo> danArray = new List<SceneInfo>();
		for(int i = 0;i<pi.sceneList.Count;i++) {
			danArray.Add(pi.sceneList[i]);
		}
		pi.sceneList = danArray;

		SaveToPrefs.addProject(pi,spot);

		populateProjects();
	}

	///
	/// create a new scenario
	/// 
	public void hitNewProject() {
		Debug.Log("hit new project");
		SaveToPrefs.createProject(SaveToPrefs.getDefaultProjectName());
		populateProjects();
		// Forces layout to finish so the new button is sized before the content moves;
		// StopMovement cancels scroll inertia that would fight the shift.
		Canvas.ForceUpdateCanvases();
		scrollRect.StopMovement();
		buttonHolder.anchoredPosition -= new Vector2(206,0);
	}

	//wait until everything is finished making the rect before we tell it to center.
	private IEnumerator delayCenter(string projName) {
		yield return null;
		centerOnProject(projName);
	}

}

/*
 * Navigation bar shared by several scenes. setIt must run first: it stores the scene-switching
 * object and titles the bar with the project and scene names. Each button then forwards to that
 * object, and the button for the scene already active is made non-interactive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SharedNavControl : MonoBehaviour {

    private SceneSaveLoadInstance sceneSaveLoadInstance;
    public Text titleText;

    public Button layoutButton;
    public Button scriptButton;
    public Button playButton;

    public void setIt(SceneSaveLoadInstance theSSLI) {
        sceneSaveLoadInstance = theSSLI;
        titleText.text = GameControl.instance.projectName + " > " + GameControl.instance.sceneName;

        string scene = SceneManager.GetActiveScene().name;
        // Compared by exact scene name, so a scene with any other name leaves its button enabled.
        layoutButton.interactable = (scene != "sceneCreator");
        scriptButton.interactable = (scene != "scriptor");
        playButton.interactable = (scene != "ScenarioRunner");
    }
    public void layoutHit() {
        sceneSaveLoadInstance.hopToSceneCreator();
    }

    public void scriptHit() {
        sceneSaveLoadInstance.hopToScriptor();
    }
    public void playHit() {
        sceneSaveLoadInstance.hopToScenarioRunner();
    }
    public void projectHit() {
        sceneSaveLoadInstance.quitToProjectScreen();
    }
}

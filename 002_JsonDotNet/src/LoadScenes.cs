/*
 * Maps numeric constants to scene names and loads the scene through SceneManager; MANIPULATOR and
 * unknown numbers load nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScenes : MonoBehaviour {
	public const int SCENE_CREATOR = 1;
	public const int SCRIPTOR = 2;
	public const int CHARACTER_CREATOR = 3;
	public const int MANIPULATOR = 4;

	public void LoadScene(int num) {
		switch (num)
		{
		case SCENE_CREATOR:
			SceneManager.LoadScene ("sceneCreator");
			break;
		case SCRIPTOR:
			SceneManager.LoadScene ("scriptor");
			break;
		case CHARACTER_CREATOR:
			SceneManager.LoadScene ("charCreator");
			break;
		case MANIPULATOR:
            break;
		}
	}

}

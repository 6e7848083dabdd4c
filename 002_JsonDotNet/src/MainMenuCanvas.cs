using UnityEngine;
using UnityEngine.UI;

public class MainMenuCanvas : MonoBehaviour {
	private GameObject mainMenuPanel;

	// Use this for initialization
	void Start () {
		mainMenuPanel=gameObject.transform.Find("MainMenuPanel").gameObject;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

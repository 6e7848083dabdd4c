/*
 * Adds manipulation entries to the editor. Each one is cloned from a template, placed under the
 * holder, joined to a shared toggle group and then registered with ManipulatorManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CreateManipulation : MonoBehaviour {

	public GameObject manipulationTemplate;
	public GameObject holder;
    public List<ManipulationInput> manipulations;
    public ToggleGroup toggles;

	// Use this for initialization
	void Start () {
        manipulations = new List<ManipulationInput>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void CreateNewManipulation()
	{
		GameObject newMan = Instantiate(manipulationTemplate);
		newMan.SetActive(true);
		// Setting transform.parent directly keeps the clone's world position rather than its local
		// layout values.
		newMan.transform.parent = holder.transform;
        Toggle newToggle = newMan.GetComponentInChildren<Toggle>();

        // Joining the shared ToggleGroup lets only one manipulation toggle be on at a time.
        if (newToggle != null && toggles != null)
            newToggle.group = toggles;

        ManipulatorManager.instance.AddManipulation(newMan.GetComponent<ManipulationInput>());
	}
}

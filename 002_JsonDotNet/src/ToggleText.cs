using UnityEngine;
using UnityEngine.UI;

public class ToggleText : MonoBehaviour {
    public Toggle toggle;
    public Text text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ToggleTextBox()
    {
        if (toggle.isOn)
        {
            text.text = "Thinking";
        }
        else
        {
            text.text = "Speaking";
        }

    }
}

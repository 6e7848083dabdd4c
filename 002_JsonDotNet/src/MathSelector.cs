/*
 * Dropdown that spawns a math sticker for the chosen operation beside itself and wires it to the
 * node the menu started from. OnEnable resets the selection to the first entry each time the menu
 * appears; entries other than the four operation names do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MathSelector : MonoBehaviour {
	public GameObject MathVariablePrefab;
	private Dropdown menu;
    public bool highlighted;
    public VariableNode startingNode;
    // Use this for initialization
    void Start () {
		menu = transform.GetComponent<Dropdown> ();
	}

	void OnEnable(){
		if (menu == null) {
			menu = transform.GetComponent<Dropdown> ();
		}
		menu.value = 0;
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void OnEnter()
    {
        highlighted = true;
    }

    public void OnExit()
    {
        highlighted = false;
    }

	public void OnValueChanged(int val){
		
		switch(menu.options[val].text){
		case "Add":
			CreateMathOperation ("+");
			break;
		case "Subtract":
			CreateMathOperation ("-");
			break;
		case "Multiply":
			CreateMathOperation ("*");
			break;
		case "Divide":
			CreateMathOperation ("/");
			break;
		default:
			break;
		}

	}

	private void CreateMathOperation(string s){
		GameObject g = Instantiate (MathVariablePrefab);
		g.transform.SetParent (this.transform.parent, false);
		g.transform.position = transform.position;
		// The operation must be set before Setup, because Setup copies it into the display and the
		// new state.
		g.GetComponent<MathFunction> ().operation = s;
		g.GetComponent<MathFunction> ().Setup ();

		// When the start node is a get node, the line joins the new sticker's set node; otherwise
		// it joins the sticker's get node.
		if (startingNode.get) {
			ScriptorControl.instance.variableManager.ConnectVariableLine (g.GetComponent<VisualVariable> ().setNode.gameObject, false);
		} else {
			ScriptorControl.instance.variableManager.ConnectVariableLine (g.GetComponent<VisualVariable> ().getNode.gameObject, true);
		}
		g.GetComponent<VisualVariable>().setNode.inputField.SetActive(false);		
	}
}

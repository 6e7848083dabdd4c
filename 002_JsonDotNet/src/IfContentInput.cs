/*
 * Edits one if-condition, where two input fields and a dropdown feed the left operand, right
 * operand and comparison symbol of an IfStateNode. setContent loads a node into the fields and the
 * name box. Update then copies each field into that node only when its text changed, and selects
 * the dropdown option whose text matches the node's symbol. The Set methods instead write into the
 * node held by ds.state.
 */
using UnityEngine;
using UnityEngine.UI;


//This is the coding that for making the if sticker work
public class IfContentInput : MonoBehaviour {

	private string prevStr;
	public DraggableSticker ds;
	public Dropdown menu;

	public VariableNode leftInput;
	public VariableNode rightInput;

	private string left1 = string.Empty;
	private string right1 = string.Empty;

	private string left2 = string.Empty;
	private string right2 = string.Empty;

	private string prevSymString = "none";
	private string prevSymString2 = "none";
	private string prevConnectionString = "none";

	private int index;

	public bool scnd;

	public InputField left1Text;
	public InputField right1Text;

	public IfSticker labels;

	void Start () {
		prevStr = string.Empty;
	}

	/// <summary>
	/// Maps short codes to comparison symbols, so "gre" becomes "&gt;=", and returns any other
	/// string unchanged, including a symbol that is already written out.
	/// </summary>
	public string symbolRepToSym(string symrep) {
		switch(symrep)
		{
		case "gr":
			return ">";
		case "ls":
			return "<";
		case "lse":
			return "<=";
		case "gre":
			return ">=";
		case "eq":
			return "=";
		case "neq":
			return "!=";
		default:
			return symrep;
		}
	}
	public void SetLeft(string s) {
		IfStateNode isn = ds.state as IfStateNode;
		isn.left = s;
		ds.state = isn;
	}
	public void SetRight(string s) {
		IfStateNode isn = ds.state as IfStateNode;
		isn.right = s;
		ds.state = isn;
	}

	public void SetConditional(int i) {
		IfStateNode isn = ds.state as IfStateNode;
		// The stored symbol is the option's label, which Update later matches back to find the
		// dropdown index.
		isn.sym = menu.options[i].text;
		ds.state = isn;
	}

	public void setContent(IfStateNode i) {
		isn = i;
		if(isn.left != null) {
			left1Text.text = isn.left;
		}
		if(isn.right != null) {
			right1Text.text = isn.right;
		}

		transform.FindInAllChildren("NameInputField").GetComponent<InputField>().text = i.name; 
	}

	private string prevObject1;
	private string prevObject2;

	public IfStateNode isn;

	void Update () {

		if(left1Text.text != left1) {
			left1 = left1Text.text;
			isn.left = left1;
		}

		if(right1Text.text != right1) {
			right1 = right1Text.text;
			isn.right = right1;
		}

			for(int i = 0; i < menu.options.Count; i++) {
				if(isn.sym == menu.options[i].text) {
				menu.value = i;
				}
			}
	}
}

/*
 * Builds a custom variable from a name field, a type dropdown and a value field, and passes it to
 * VariableManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateVariable : MonoBehaviour {

	public VariableManager variableManager;
	public InputField name;
	public Dropdown type;
	public InputField value;
	private VariableType vType;

	// Use this for initialization
	void Start () {
		// Number is assumed until the dropdown reports a change.
		vType = VariableType.Number;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void TypeChanged(int index)
	{
		string value = type.options[index].text;
		// Only the option texts "Number" and "String" are matched; any other option leaves the
		// previous type and input restriction in place.
		if(value == "Number")
		{
			this.value.contentType = InputField.ContentType.DecimalNumber;
			vType = VariableType.Number;
		}
		if(value == "String")
		{
			this.value.contentType = InputField.ContentType.Name;
			vType = VariableType.String;
		}

	}

	public void CreateCustomVariable()
	{
		// Every variable made here is filed under the "Custom" group, and the owner is refreshed
		// afterwards so it shows up.
		VariableManager.instance.AddVariableData("Custom",name.text,value.text,vType);
		VariableManager.instance.RefreshOwner();
	}
}

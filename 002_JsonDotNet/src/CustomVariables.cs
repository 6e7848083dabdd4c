/*
 * A JSON-serialisable list of named, typed variables. Json.NET builds it through the attributed
 * constructor, or it is built from the "Custom" group of a nested dictionary, in which case other
 * groups are ignored.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

[System.Serializable]
public class CustomVariables {
	public List<Variable> variables;

	[JsonConstructor]
	public CustomVariables (List<Variable> variables) {
		this.variables = variables;
	}

	public CustomVariables (Dictionary<string, Dictionary<string, ValueAndType>> dict) {
		List<Variable> variables = new List<Variable> ();
		// Without a "Custom" group the list is empty, not null.
		if (dict.ContainsKey ("Custom")) {
			Dictionary<string, ValueAndType> customDict = dict ["Custom"];
			foreach (string name in customDict.Keys) {
				ValueAndType value = customDict [name];
				variables.Add (new Variable (name, value.type, value.value));
			}
		}
		this.variables = variables;
	}

	/// <summary>
	/// Linear search returning the first variable with that name, or null when there is none.
	/// </summary>
	public Variable GetVariable (string nam) {
		foreach (Variable variable in variables) {
			if (variable.name == nam) {
				return variable;
			}
		}

		return null;
	}
}

[System.Serializable]
public class Variable
{
	public string name;
	public VariableType type;
	public string value;

	[JsonConstructor]
	public Variable (string name, VariableType type, string value) {
		this.name = name;
		this.type = type;
		this.value = value;
	}

	/// <summary>
	/// Has the same signature as object.GetType, so through a Variable reference it returns the
	/// stored VariableType, while through an object reference it returns the runtime System.Type.
	/// </summary>
	public virtual VariableType GetType() {
		return this.type;
	}
}

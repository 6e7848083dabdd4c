/*
 * Abstract base for scene components that play named actions and answer detection queries;
 * subclasses supply playAction, runDetection and runSetupAction. Variables live in a dictionary
 * that is mirrored into parallel name, value and type lists. Update rebuilds those lists each
 * frame until updateVisual sets setVisually. initVariables goes the other way and fills the
 * dictionary from the lists. UpdateVariablesFromManager replaces the dictionary with the one
 * GameControl's variable manager stores under this object's reference name.
 */
using System.Collections.Generic;

[System.Serializable]
///A class inheriting from Detectable and Playable but that is still abstract
public abstract class DetectableAndPlayable : UnityEngine.MonoBehaviour{
	public List<MadAction> actions;
	public Dictionary<string, ValueAndType> variables;
	public List<string> variableNames;
	public List<string> variableValues;
	public List<VariableType> variableTypes;
	public int listBoxInput = 0;
	public bool init = true;
	private bool setVisually = false;
	public MadAction test;
	public bool running = false;
	private bool loaded;

	public void Awake()
	{
		loaded = false;
	}

	/// <summary>
	/// Each component found overwrites actions in turn, so the last one returned by
	/// GetComponentsInChildren, which includes this object, wins.
	/// </summary>
	private void pullAvailableActions(){
		actions = new List<MadAction>();
		DetectableAndPlayable[] dp = gameObject.GetComponentsInChildren<DetectableAndPlayable>();
		if (dp != null) {
			foreach (DetectableAndPlayable d  in dp) {
				this.actions = d.actions;
			}
		}
	}

	public void updateVisual(){
		// Both lists must exist to be refilled in key order; variableTypes is left as is.
		// setVisually is set regardless, which stops Update's rebuild.
		if (variableValues != null && variableNames != null && variables != null) {
			variableNames.Clear();
			variableValues.Clear();
			foreach (string key in variables.Keys) {
				variableNames.Add (key);
				variableValues.Add (variables [key].value);
			}
		}
		setVisually = true;
	}

	public virtual bool isGeneric() {
		return false;
	}

	/// <summary>
	/// Lazily fills the dictionary from the lists when it is null or empty.
	/// </summary>
	public Dictionary<string, ValueAndType> getVariables(){
		if (variables == null) {
			initVariables ();
		}
		else if (variables.Keys.Count == 0) {
				initVariables ();
		}
		return variables;
	}

	public void UpdateVariablesFromManager() {
		// Requires a GenericObjectActions on this object; if the manager has no entry under that
		// name, the current dictionary is kept.
		string refName = this.transform.GetComponent<GenericObjectActions>().refrenceName;
		if (GameControl.instance.variableManager.variables.ContainsKey(refName)) {
			variables = GameControl.instance.variableManager.variables[refName];
		}
		updateVisual();
	}

	public string getClassName(){
		// Uses the first component found, possibly this one, and returns the type name of its
		// getObject result, or an empty string.
		DetectableAndPlayable[] dp = gameObject.GetComponentsInChildren<DetectableAndPlayable>();
		if (dp.Length > 0) {
			DetectableAndPlayable aDP = dp [0];
			object o = aDP.getObject ();
			if (o != null) {
				return o.GetType ().ToString ();
			}
		}
		return string.Empty;
	}

	public virtual void Update(){
		if (IteratorUtilities.scene != null && !loaded && !setVisually) {
			loaded = true;
		}
		//The variables most be_ instatinatied in prefab or by trigger in the inspecter
		if (variables != null && !setVisually) {
			// Fresh lists every frame until setVisually is set.
			variableNames = new List<string>(variables.Keys);
			variableValues = new List<string>();
			variableTypes = new List<VariableType>();
			foreach(ValueAndType value in variables.Values) {
				variableValues.Add(value.value);
				variableTypes.Add(value.type); 
			}
		}
	}

	public void initVariables(){
		if (variables == null) {
			variables = new Dictionary<string, ValueAndType>();
		}
		if (variableNames != null && variableValues != null) {
			// Pairs names with values by index up to the shorter list, never overwrites an
			// existing key, and leaves the type at its default when variableTypes is short.
			for (int i = 0; i < variableNames.Count && i < variableValues.Count; i++) {
				if (!variables.ContainsKey(variableNames[i])) {
					ValueAndType tempV = new ValueAndType();
					if (variableTypes != null && i < variableTypes.Count)
						tempV.type = variableTypes[i];
					tempV.value = variableValues[i];
					variables [variableNames [i]] = tempV;
				}
			}
		}
	}

	/// <summary>
	/// Index of the first action with that name, or -1.
	/// </summary>
	public virtual int getIndex(string actionN){
		int i = 0;
		foreach(MadAction action in actions){
			if(action.name == actionN){
				return i;
			}
			i++;
		}
		return -1;
	}

	public virtual string getName(int actionI){
		// An index past the end yields "none".
		if (actionI < actions.Count) {
			return actions [actionI].name;
		}
		return "none";
	}

	public virtual object getObject(){
		return null;
	}

	public abstract void playAction(int actionIndex, List<string> pList);
	public abstract bool runDetection(int detectionIndex);
	public abstract void runSetupAction();
}

[System.Serializable]
///A class to keep track of actions their name and parameters 
public class MadAction{
	public string name;
	public string[] paramNames;
	public MadAction(string nam, string[] param){
		name = nam;
		paramNames = param;}

	public MadAction(string nam, List<string> param){
		name = nam;
		paramNames = param.ToArray();
	}

}

/*
 * Script step that assigns a new value to one variable in the live VariableManager. Its fields are
 * serialized either through Newtonsoft.Json's constructor or through a string dictionary. Running
 * it substitutes other variables' current values into newValue, evaluates the result for number
 * variables, stores it, and makes the owning object refresh.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
[System.Serializable]
public class VariableStateNode : StateNode {

    public string displayName;

    public string owner;
    public string newValue;

    public bool fromVariable;
    public bool get;
    public VariableStateNode() {
        type = "variable";
        get = true;
        name = "Variable Sticker";
    }

    /// <summary>
    /// Used by Newtonsoft.Json during deserialization; parameters are matched to JSON properties by
    /// name.
    /// </summary>
    [JsonConstructor]
    public VariableStateNode(string displayName, string owner, string newValue, bool fromVariable, bool get, string name, int next, bool els, int index, float posX, float posY, List<int> choices, bool done, string type) : base(name, next, els, index, posX, posY, choices, done, type) {
        this.displayName = displayName;
        this.owner = owner;
        this.newValue = newValue;
        this.fromVariable = fromVariable;
        this.get = get;
    }

    public override void run(GameObject info) {
        VariableManager vm = VariableManager.instance;
        if (vm != null) {
            if (vm.variables.ContainsKey(owner)) {

                // Removes every $...$ segment, such as the index suffix Equation() appends:
                // "Door:open$3$+1" becomes "Door:open+1".
                string toConvert = System.Text.RegularExpressions.Regex.Replace(newValue, "\\$[^$]*\\$", "");

                Dictionary<string, ValueAndType> variables = vm.variables[owner];
                if (variables.ContainsKey(displayName)) {
                    Dictionary<string, string> allVars = vm.variables.Condense();
                    // Longest keys go first, so a shorter key that prefixes a longer one cannot
                    // break it. Presence is tested in newValue, while replacement is applied to
                    // the stripped text.
                    foreach (string var in allVars.Keys.OrderByDescending(k => k.Length)) {
                        Debug.Log(var + " " + toConvert);
                        if (newValue.Contains(var)) {
                            toConvert = toConvert.Replace(var, allVars[var]);
                        }
                    }

                    var ep = new TELVOZO.ExpressionParser.ExpressionParser();
                    ValueAndType vt = variables[displayName];
                    string result = vt.type == VariableType.Number ? ep.EvaluateExpression(toConvert).Value + "" : toConvert;
                    Debug.Log("replacing " + vt.value + " with " + result);
                    vt.value = result;
                    variables[displayName] = vt;
                    vm.variables[owner] = variables;
                }
            }
            if (vm.displayNameToAction.ContainsKey(owner)) {
                DetectableAndPlayable dap = vm.displayNameToAction[owner];
                dap.UpdateVariablesFromManager();
                dap.runSetupAction();
            }
        }

        // Marked done whether or not any value was changed.
        done = true;
    }
    private string[] getSegments(string var) {
        return var.Split(':');
    }
    public string Equation() {
        return owner + ":" + displayName + "$" + index + "$";
    }


    /// <summary>
    /// Booleans are written as their ToString text ("True"/"False"), which bool.Parse reads back in
    /// fromDict.
    /// </summary>
    public override Dictionary<string, string> toDict(Dictionary<string, string> dict) {
        dict.Add("displayName", displayName);
        dict.Add("owner", owner);
        dict.Add("newValue", newValue);
        dict.Add("fromVariable", fromVariable + "");
        dict.Add("get", get + "");
        return base.toDict(dict);
    }

    /// <summary>
    /// Every key written by toDict must be present, or the indexer throws KeyNotFoundException.
    /// </summary>
    public override void fromDict(Dictionary<string, string> dict) {
        displayName = dict["displayName"];
        owner = dict["owner"];
        newValue = dict["newValue"];
        fromVariable = bool.Parse(dict["fromVariable"]);
        get = bool.Parse(dict["get"]);
        base.fromDict(dict);
    }
}

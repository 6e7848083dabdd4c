/*
 * Pairs this object's variable name, read from variText each frame, with one picked from a list
 * box of variable names. Update waits for scene loading to finish, fills the list once, then keeps
 * currentVariable following the list. Raising setVari instead pushes currentVariable into the list
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class VariablePairs : MonoBehaviour {
    public Text variText;

    public string fatherScript;

    public string myVariable;
    public string currentVariable;

    public ListBox variables;

    public bool setVari;

    private string currentScript;

    private bool got, getting, setVariables;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (variText.text != null && variText.text != myVariable) {
            myVariable = variText.text;
        }

        if (getting && !SceneSaveLoad.loading) {
            got = true;
            getting = false;
        }

        if (got && !setVariables) {
            variables.SetOptions(SceneSaveLoad.variableNames.ToArray());
            got = false;
            setVariables = true;
        }

        if (setVariables) {
            if (variables.valueString != currentVariable) {
                if (!setVari) {
                    currentVariable = variables.valueString;
                } else {
                    variables.valueString = currentVariable;
                    variables.SetSelectedIndex(variables.GetSelectedIndex());
                    setVari = false;
                }
            }
        }
    }

    /// <summary>
    /// Only empty strings count as missing; null fields still pass.
    /// </summary>
    public bool hasPair() {
        return myVariable != string.Empty && currentVariable != string.Empty;
    }

    /// <summary>
    /// Joined with a comma, e.g. "speed" and "Player:speed" give "speed,Player:speed".
    /// </summary>
    public string pair() {
        return myVariable + "," + currentVariable;
    }


}

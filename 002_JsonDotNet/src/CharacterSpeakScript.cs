/*
 * Expands tags in dialog and choice text before handing it to a DialogCanvas. Square-bracket tags
 * of the form [Object.field] are replaced with a value read by reflection from a scene object.
 * Then each innermost brace pair holding one binary arithmetic expression is replaced by its
 * result, so a value substituted from a bracket can feed a brace expression.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class CharacterSpeakScript : MonoBehaviour {
    public DialogCanvas dc;

    private string dialogStr;
    private List<string> choiceStrs;

    /// <summary>
    /// Operators are tried in this order and the first one found decides the split, e.g. {2*3} has
    /// no plus or minus, so it splits at the star into 2 and 3 and gives 6.
    /// </summary>
    static string[] calOper = new string[] {"+", "-", "*", "/"};

	// Use this for initialization
	void Start () {
        
	}


    public void speakDialog(string dialogString) {
        dialogStr = convertStrTag(dialogString);
        dc.speakDialog(gameObject, dialogStr);
    }

    public void speakChoice(List<string> inputStrs) {
        choiceStrs = new List<string>();
        for(int i = 0; i < inputStrs.Count; i++)
            choiceStrs.Add(convertStrTag(inputStrs[i]));
        dc.speakChoice(choiceStrs);
    }

    /***** utility *****/
    private string convertStrTag(string inputStr) {
        string tmp = convertBracket(inputStr, 0);
        return convertBrace(tmp);
    }

    private string convertBracket(string inputStr, int beginIndex) {
        // read input
        int indexLeft = inputStr.IndexOf("[", beginIndex);
        // The search starts at beginIndex so text already substituted is skipped.
        if (indexLeft < 0) {
            return inputStr;
        }
        int indexRight = inputStr.IndexOf("]");
        string prefixStr = inputStr.Substring(0, indexLeft);
        string postfixStr = inputStr.Substring(indexRight + 1);

        // The text between the brackets is split at its first dot into an object name and a field
        // name, e.g. [Desk.count] gives Desk and count.
        string targetStr = inputStr.Substring(indexLeft + 1, indexRight - indexLeft - 1);
        int splitIndex = targetStr.IndexOf(".");
        string objPathAndName = targetStr.Substring(0, splitIndex);
        string fieldName = targetStr.Substring(splitIndex + 1);
        // format them
        string[] substrs = objPathAndName.Split('_');
        if (!objPathAndName.Contains("_")) {
            
            substrs = new string[2];
            substrs[0] = objPathAndName.Replace("[", string.Empty).Replace("]", string.Empty);
        }

        // search object
        object obj_to_check = null;
        GameObject root = GameObject.Find(substrs[0]);
        // obj_to_check ends up as the object of the last DetectableAndPlayable found under the
        // root.
        var childDAPs = root.GetComponentsInChildren<DetectableAndPlayable>();
        foreach (DetectableAndPlayable DAP in childDAPs) {
            obj_to_check = DAP.getObject();
        }
        string parameterString;
        // For a root named Math the value comes from its private varis dictionary keyed by the
        // field name; otherwise it comes from a private instance field of that name.
        if (substrs[0] != "Math") {
            FieldInfo field;
            field = obj_to_check.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
            parameterString = field.GetValue(obj_to_check).ToString();
        }
        else {
            FieldInfo field = obj_to_check.GetType().GetField("varis", BindingFlags.NonPublic | BindingFlags.Instance); //get variable dictionary from Math obj
            Dictionary<string, string> dictionary = (Dictionary<string, string>)field.GetValue(obj_to_check);
            parameterString = dictionary[fieldName].ToString();
        }

        // Recursion resumes from the end of the inserted value and stops when no further '[' is
        // found.
        return convertBracket(prefixStr + parameterString + postfixStr, prefixStr.Length + parameterString.Length);
    }

    private string convertBrace(string inputStr) {
        int indexRight = inputStr.IndexOf("}");
        if (indexRight < 0) {
            return inputStr;
        }
        string statementStr = inputStr.Substring(0, indexRight);
        // Taking the last '{' before the first '}' picks the innermost pair, so {{1+2}*3} becomes
        // {3*3} and then 9.
        int indexLeft = statementStr.LastIndexOf("{");
        statementStr = inputStr.Substring(indexLeft + 1, indexRight - indexLeft - 1);
        string prefixStr = inputStr.Substring(0, indexLeft);
        string postfixStr = inputStr.Substring(indexRight + 1);

        // value stays 0 when no operator is found, so such a brace pair is replaced by 0.
        float value = 0;
        for (int i = 0; i < calOper.Length; i++) {
            int indexOper = statementStr.IndexOf(calOper[i]);
            if (indexOper >= 0) {
                float op1 = float.Parse(statementStr.Substring(0, indexOper));
                float op2 = float.Parse(statementStr.Substring(indexOper + 1));
                switch (i) {
                case 0:
                    value = op1 + op2;
                    break;
                case 1:
                    value = op1 - op2;
                    break;
                case 2:
                    value = op1 * op2;
                    break;
                default:
                    value = op1 / op2;
                    break;
                }
                break;
            }
        }

        string valueStr = value.ToString();

        return convertBrace(prefixStr + valueStr + postfixStr);
    }
}

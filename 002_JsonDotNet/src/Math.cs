/*
 * Evaluates an arithmetic string by reducing it one step per recursive call. Each call strips a
 * $-delimited comment and returns the text if it already parses as a float. Otherwise it
 * substitutes one variable, collapses parenthesised groups, or splits on -, +, / and then *,
 * recursing on each piece. Minus is split only when no plus is left and divide only when no times
 * is left, so each runs left to right: "8-2+1" gives 6+1 = 7 and "2*3-1" gives 6-1 = 5.
 * parseEquationStringWithVariables supplies every known variable and drops square brackets first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

/*Math works by being able to parse a string of an equation into floats.
*  [age] [operation=+,-,*,/] [number]
*  [age*2] 
*  (age+10)-7
*  This cannot be discerned with string.Split because there might be a contained operation in a parenthesis.
*/
public class Math : MonoBehaviour
{
    public List<string> variables;
    /// <summary>
    /// Shared by all calls, this counts recursion steps since the last successful number parse and
    /// is reset there. Past 1000 steps the parser returns 0 and resets it, which stops runaway
    /// substitution without failing later evaluations.
    /// </summary>
    static int errorBreak = 0;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static float parseEquationStringWithVariables(string eqn) {
        Dictionary<string, string> variables = IteratorUtilities.allVariables();
        string res = eqn.Replace("[","").Replace("]", "");
        return parseEquationString(res, variables);
    }
 

    public static float parseEquationString(string eqn, Dictionary<string, string> variables) {
        errorBreak++;
        if (errorBreak > 1000) {
            errorBreak = 0;
            return 0f;
        }
        // Text from the first $ through the last $ inclusive is cut out; when the first $ sits at
        // position 0, nothing is removed.
        int commentIndex = eqn.IndexOf("$");
        int commentSize = (1 + eqn.LastIndexOf("$")) - commentIndex;
        if(commentIndex>0)
            eqn = eqn.Remove(commentIndex, commentSize); // remove comments
        float num;
        if (float.TryParse(eqn.Trim(), out num)) {
            errorBreak = 0;
            return num;
        }
        // Only the first key found is replaced before recursing, so several names resolve one per
        // step; longer keys are tried first, so a key that is part of a longer name does not match
        // inside it.
        foreach (string key in variables.Keys.OrderByDescending(k => k.Length)) {
            string res = eqn.Replace(key, variables[key]);
            if (res != eqn) {
                return parseEquationString(res, variables);
            }
        }
        string[] splitArray;
        // Each piece after a '(' that contains a ')' holds a group: for "(2+3)*4" the piece
        // "2+3)*4" yields "2+3", which evaluates to 5 and replaces "(2+3)", leaving "5*4" for the
        // next call.
        splitArray = eqn.Split('(');
        bool parenthesisPresent = false;
        foreach (string s in splitArray) {
            string[] splitAgain = s.Split(')');
            if (splitAgain.Length > 1) {
                string replace = "(" + splitAgain[0] + ")";
                float final = parseEquationString(splitAgain[0], variables);
                eqn = eqn.Replace(replace, final.ToString());
                parenthesisPresent = true;
            }
        }
        if (parenthesisPresent) {
            return parseEquationString(eqn, variables);
        }
        // A minus at the start or after another operator is a sign and stays with its number, so
        // "5--2" gives 5 - (-2) = 7.
        splitArray = Regex.Split(eqn, @"(?<=[^-+*/\s]\s*)-");
        float ret = 0f;
        if (splitArray.Length > 1 && !eqn.Contains("+")) {

            int index = 0;
            foreach (string s in splitArray) {
                if (index == 0) {
                    ret = ret + parseEquationString(s, variables);
                    
                } else {
                    ret = ret - parseEquationString(s, variables);
                }
                index++;
                
            }
            return ret;
        }
        splitArray = eqn.Split('+');
        ret = 0f;
        if (splitArray.Length > 1) {
            
            foreach (string s in splitArray) {
                
                ret = ret + parseEquationString(s, variables);
                    
            }
            return ret;
        }
        splitArray = eqn.Split('/');
        if (splitArray.Length > 1 && !eqn.Contains("*")) {
            ret = parseEquationString(splitArray[0], variables);
            for (int i = 1;  i< splitArray.Length; i++) {
                string s = splitArray[i];
                ret = ret / parseEquationString(s, variables);
            }
            return ret;
        }
        splitArray = eqn.Split('*');
        ret = 1f;
        if (splitArray.Length > 1) {
            
            foreach (string s in splitArray) {
                
                ret = ret * parseEquationString(s, variables);
                    
            }
            return ret;
        }
        return 0f;
    }
}

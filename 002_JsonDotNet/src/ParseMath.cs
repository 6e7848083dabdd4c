/*
 * Evaluates a plain arithmetic string by recursive splitting, and looks up a value by name through
 * reflection. ResolveMath splits on the operator it tests first and evaluates each side the same
 * way, down to single numbers. The order of tests decides precedence: '+' first, then a
 * two-operand '-', then '/', then '*'. GetVariableValueAsString finds a GameObject by the first
 * part of a dotted or underscored name. It then reads either a public field of an attached object
 * or an entry in a "Math" dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

public static class ParseMath
{
    /// <summary>
    /// Splitting on the lowest-precedence operator first makes it the last one applied: "2*3+4"
    /// splits into "2*3" and "4", giving 6+4 = 10.
    /// </summary>
    public static float ResolveMath(string eq)
    {
        int index = eq.IndexOf("+");
        // The test is greater than 0, so an operator at position 0 is never split on.
        if (index > 0)
        {
            string left = eq.Substring(0, index);
            string right = eq.Substring(index + 1);
            return ResolveMath(left) + ResolveMath(right);
        }

        // The lookbehind only accepts a '-' preceded by something other than an operator or
        // whitespace, so a leading sign as in "-3" is left to the number parser. Searching right
        // to left splits "5-2-1" into "5-2" and "1", giving 3-1 = 2. When there is no match, Index
        // is 0, which fails the check below.
        index = Regex.Match(eq, @"(?<=[^-+*/\s]\s*)-", RegexOptions.RightToLeft).Index;
        if (index > 0)
        {
            string left = eq.Substring(0, index);
            string right = eq.Substring(index + 1);
            return ResolveMath(left) - ResolveMath(right);
        }

        index = eq.LastIndexOf("/");
        // When a '*' is present, the '*' split runs first, so "8/2*2" becomes "8/2" times "2",
        // giving 8.
        if (index > 0 && !eq.Contains("*"))
        {
            string left = eq.Substring(0, index);
            string right = eq.Substring(index + 1);
            return ResolveMath(left) / ResolveMath(right);
        }

        index = eq.IndexOf("*");
        if (index > 0)
        {
            string left = eq.Substring(0, index);
            string right = eq.Substring(index + 1);
            return ResolveMath(left) * ResolveMath(right);
        }

        float value;
        if (float.TryParse(eq.Trim(), out value))
        {
            return value;
        }
        // Text that is not an operator and does not parse as a number evaluates to 0.
        return 0f;
    }

    static string GetVariableValueAsString(string name)
    {
        string value = string.Empty;
        FieldInfo foundField = null;
        object owner = null;
        // "Player.score" gives parts "Player" and "score", and parts[0] must be the name of a
        // GameObject in the scene.
        char[] separators = { '_', '.', ',' };
        string[] parts = name.Split(separators);
        GameObject target = GameObject.Find(parts[0]);
        if (target != null)
        {
            DetectableAndPlayable[] playables = target.transform.GetComponentsInChildren<DetectableAndPlayable>();
            foreach (DetectableAndPlayable playable in playables)
            {
                object obj = playable.getObject();
                if (parts[0] != "Math")
                {
                    // Every later part is compared with every public instance field of every
                    // component found. A later match overwrites an earlier one, so the last match
                    // wins.
                    for (int i = 1; i < parts.Length; i++)
                    {
                        FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
                        foreach (FieldInfo field in fields)
                        {
                            if (field.Name == parts[i].Trim())
                            {
                                foundField = field;
                                owner = obj;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // For "Math", the field "varis" is read below as a Dictionary<string, string>.
                    FieldInfo varis = obj.GetType().GetField("varis", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
                    if (varis != null)
                    {
                        foundField = varis;
                        owner = obj;
                    }
                }
            }

            if (foundField != null)
            {
                if (parts[0] != "Math")
                {
                    value = foundField.GetValue(owner).ToString();
                }
                else
                {
                    Dictionary<string, string> variables = (Dictionary<string, string>)foundField.GetValue(owner);
                    // The first later part that is a key in the dictionary supplies the value. If
                    // nothing matches, the empty string is returned.
                    for (int i = 1; i < parts.Length; i++)
                    {
                        if (variables.ContainsKey(parts[i].Trim()))
                        {
                            value = variables[parts[i].Trim()];
                            break;
                        }
                    }
                }
            }
        }
        return value;
    }
}

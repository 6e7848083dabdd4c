/*
 * Keeps request parameters in one static dictionary shared by every instance and read through
 * HasKey, GetValue and SetKey. SetRequestParameters parses a URL-style query string into that
 * dictionary. It then tells the LoadImageControl whether a "script" key is present. In the editor,
 * testParameters can be fed in at Start.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using System;


public class RequestParameters : MonoBehaviour
{

    public bool testInEditor;
    public LoadImageControl loadImageControl;

    public string testParameters = "";

    /// <summary>
    /// Being static, entries persist across instances and across calls: a later parse adds to or
    /// overwrites keys and never clears old ones.
    /// </summary>
    private static Dictionary<string, string> parameters = new Dictionary<string, string>();

    public static bool HasKey(string key)
    {
        return parameters.ContainsKey(key);
    }

    public static string GetValue(string key)
    {
        // Throws KeyNotFoundException for a missing key, so check HasKey first.
        return parameters[key];
    }

    public static void SetKey(string key, string value)
    {
        parameters[key] = value;
    }

    void Start()
    {
        setIt();
    }

    public void setIt()
    {
        if (testInEditor)
            SetRequestParameters(testParameters);
    }

    /// <summary>
    /// Stores the whole string as the "script" value without parsing it.
    /// </summary>
    public void SetRequestParameters_sollevik(string parametersString)
    {
        SetKey("script", parametersString);
        loadImageControl.setFromRequestParameters = true;
    }
    /// <summary>
    /// Sets the request parameters.
    /// </summary>
    /// <param name="parametersString">Parameters string.</param>
    public void SetRequestParameters(string parametersString)
    {

        /* Parse URL Request Parameters into Dictionary */
        char[] splitter = { '?', '&' };
        // "?script=a%20b&debug" gives the pieces "script=a%20b" and "debug", stored below as
        // script="a b" and debug="".
        string[] parameterPartition = parametersString.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

        char[] splitter2 = { '=' };
        for (int i = 0; i < parameterPartition.Length; i++)
        {
            string[] field = parameterPartition[i].Split(splitter2, StringSplitOptions.None);
            // With several '=' signs only the first two pieces are kept: "a=b=c" stores a="b".
            if (field.Length >= 2)
            {
                if (HasKey(WWW.UnEscapeURL(field[0])))
                {
                    SetKey(WWW.UnEscapeURL(field[0]), WWW.UnEscapeURL(field[1]));
                }
                else
                {
                    parameters.Add(WWW.UnEscapeURL(field[0]), WWW.UnEscapeURL(field[1]));
                }
            }
            else if (field.Length == 1)
            {
                if (HasKey(WWW.UnEscapeURL(field[0])))
                {
                    SetKey(WWW.UnEscapeURL(field[0]), String.Empty);
                }
                else
                {
                    parameters.Add(WWW.UnEscapeURL(field[0]), String.Empty);
                }
            }
        }
        // This can be true from a key left by an earlier call, because the dictionary is never
        // cleared.
        loadImageControl.setFromRequestParameters = HasKey("script");
    }
}

/*
 * Turns RandomizeNumber actions into rolls on the RNG and keeps the prop's variables in step.
 * Parameters are min, max and an optional duration; with fewer than two, the range is read back
 * from the prop's variables instead. runDetection reports the roll's completion and then copies
 * the result into the rand variable. playAction sets onDetection on every call.
 */
using System.Collections.Generic;
using UnityEngine;


public class RNGPD : DetectableAndPlayable {

    RNG rng;
    ScriptorSceneControl ssc;
    
	// Use this for initialization
	void Start () {
        rng = gameObject.GetComponent<RNG>();
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
        running = false;
        initVariables();

    }

    public override object getObject()
    {
        return rng;
    }

    /// <summary>
    /// int min
    /// int max
    /// float time to take.
    /// </summary>
    public override void playAction(int actionIndex, List<string> pList)
    {
        switch (actionIndex)
        {
            case ((int)ListOptions.Random_Number_Generator.RandomizeNumber):
                int min=0;
                int max=0;
                // For example, ["1","7","1.5"] rolls 1 to 6 for 1.5 seconds; without the third
                // value the roll lasts 2.3 seconds.
                if(pList.Count >= 2)
                {
                    bool minParsed = int.TryParse(pList[0], out min);
                    bool maxParsed = int.TryParse(pList[1], out max);
                    float time = -1;
                    bool timeValid = false;
                    if (pList.Count > 2)
                    {
                        timeValid=float.TryParse(pList[2], out time);
                    }
                    // If min or max fails to parse, nothing is rolled and no variable changes.
                    if (minParsed && maxParsed )
                    {
                        DetectableAndPlayable dap = transform.GetComponent<DetectableAndPlayable>();
                        foreach (string key in dap.variables.Keys)
                        {
                            // Unqualified keys get the object's name as a prefix before matching;
                            // this branch matches the lowercase "min" and "max" and stores each
                            // parsed bound.
                            string name = key;
                            if (!name.Contains("."))
                                name = dap.gameObject.name + "." + key;
                            if (name.Contains("min"))
                            {
                                dap.variables[key].value = min.ToString();
                            }
                            if (name.Contains("max"))
                            {
                                dap.variables[key].value = max.ToString();
                            }
                        }
                        if (timeValid)
                            rng.RandomizeNumber(min, max, time);
                        else
                            rng.RandomizeNumber(min, max, 2.3f);
                    }
                }
                else
                {
                    DetectableAndPlayable dap = transform.GetComponent<DetectableAndPlayable>();
                    foreach (string key in dap.variables.Keys)
                    {
                        string name = key;
                        if (!name.Contains("."))
                            name = dap.gameObject.name + "." + key;
                        // This branch reads the "min" and "max" the other branch stores; a value
                        // that fails to parse sets its bound to 0.
                        if (name.Contains("min"))
                        {
                            int.TryParse(dap.variables[key].value, out min);
                        }
                        if (name.Contains("max"))
                        {
                            int.TryParse(dap.variables[key].value, out max);
                        }
                    }
                    // Equal or reversed bounds, including both left at 0, fall back to the RNG
                    // defaults: 0 to 99 over 2.3 seconds.
                    if (min >= max)
                    {
                        rng.RandomizeNumber();
                    }
                    else
                    {
                        rng.RandomizeNumber(min, max, 2f);
                    }
                }
                break;
                
            default:
                break;
        }
        ssc.onDetection = true;
    }



    public override bool runDetection(int detectionIndex)
    {
        DetectableAndPlayable dap = transform.GetComponent<DetectableAndPlayable>();
        // rand is copied only once the roll has finished, so the variable keeps its old value
        // during the animation.
        if (rng.actionComplete)
            variables["rand"].value = rng.rand + "";
       return rng.actionComplete;
    }

    public override void runSetupAction()
    {
    }
}

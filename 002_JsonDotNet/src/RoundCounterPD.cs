/*
 * Applies increment and decrement actions to the RoundCounter and mirrors each change into the
 * prop's Round variable. runSetupAction restores the counter from a stored variable, and detection
 * reports the counter's actionComplete flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundCounterPD : DetectableAndPlayable {

    RoundCounter rc;
    ScriptorSceneControl ssc;

	// Use this for initialization
	void Start () {
        rc = gameObject.GetComponent<RoundCounter>();
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
    }
    
    // Expects parameters to be in the following order: [value]
    public override void playAction(int actionIndex, List<string> pList)
    {
        int amt = 1;
        // The step defaults to 1 when there is no parameter, but a parameter that fails to parse
        // sets it to 0, since TryParse zeroes its output.
        if (pList.Count > 0) int.TryParse(pList[0], out amt);
        switch (actionIndex)
        {
            case ((int)ListOptions.Round_Counter.increment):
                rc.IncrementRound(amt);
                float round;
                // The variable changes only if its current text parses as a number; "3" with a
                // step of 2 becomes "5".
                if(float.TryParse(variables["Round"].value,out round))
                {
                    round += amt;
                    variables["Round"].value = round + "";
                }
                break;
            case ((int)ListOptions.Round_Counter.decrement):
                rc.IncrementRound(-amt);
                if (float.TryParse(variables["Round"].value, out round))
                {
                    round -= amt;
                    variables["Round"].value = round + "";
                }
                break;
            default:
                break;
        }
    }

    public override void runSetupAction()
    {
        rc = gameObject.GetComponent<RoundCounter>();
        int current;
        // Reads the key Round and leaves the counter unchanged if the value is not an integer.
        if (int.TryParse(variables["Round"].value, out current))
        {
            rc.SetRound(current);
        }
    }

    public override object getObject()
    {
        return rc;
    }

    public override bool runDetection(int detectionIndex)
    {
        return rc.actionComplete;
    }
}

/*
 * Exposes RandNum to the scene scripting system: action 0 draws a number, detection reports
 * whether the draw finished, and getObject hands out the RandNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandNumPD : DetectableAndPlayable
{
    RandNum randNum;
    ScriptorSceneControl ssc;
    void Start() {
        randNum = gameObject.GetComponent<RandNum>();
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
    }

    public override object getObject()
    {
        return randNum;
    }

    public override void playAction(int actionIndex, List<string> pList)
    {
        switch (actionIndex)
        {
            case 0:
                // Two parameters that both parse as int set the range, so ["1","7"] draws 1 to 6.
                // If either fails to parse, nothing is drawn and actionComplete keeps its earlier
                // value. Fewer than two parameters use the 0 to 100 defaults.
                if (pList.Count > 1)
                {
                    
                    int pMin, pMax;
                    bool minParsed = int.TryParse(pList[0], out pMin);
                    bool maxParsed = int.TryParse(pList[1], out pMax);
                    if (minParsed && maxParsed)
                    {
                        Debug.Log("ran with parameters");
                        randNum.GetRand(pMin, pMax);
                    }
                }
                else
                {
                    Debug.Log("ran without parameters");
                    randNum.GetRand();
                }

                break;
        }

        // onDetection is raised after every call, whatever the action index.
        ssc.onDetection = true;
    }

    public override bool runDetection(int detectionIndex)
    {
        return randNum.actionComplete;
    }

    public override void runSetupAction()
    {
        
    }

}

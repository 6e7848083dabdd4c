/*
 * Routes the addFlag action to CrisisShelf.AddFlag and ignores other indexes and all parameters;
 * detection reads the shelf's actionComplete flag, and getObject exposes the shelf.
 */
using System.Collections.Generic;
using UnityEngine;


public class CrisisShelfPD : DetectableAndPlayable {

    CrisisShelf cs;
    ScriptorSceneControl ssc;

	// Use this for initialization
	void Start () {
        cs = gameObject.GetComponent<CrisisShelf>();
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
    }

    public override void playAction(int actionIndex, List<string> pList)
    {
        switch (actionIndex)
        {
            case ((int)ListOptions.CrisisShelf.addFlag):
                cs.AddFlag();
                break;
            default:
                break;
        }
    }

    public override bool runDetection(int detectionIndex)
    {
        return cs.actionComplete;
    }

    public override object getObject()
    {
        return cs;
    }

    public override void runSetupAction()
    {
    }
}

/*
 * Lets the scene script start a TimerScript with action 0 and wait for it with detection 0, which
 * is true once the timer has stopped.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerPD : DetectableAndPlayable {

    TimerScript ts;
    ScriptorSceneControl ssc;
	
	// Use this for initialization
	void Start () {
        ts = GetComponent<TimerScript>();

        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
    }

    public override object getObject()
    {
        return ts;
    }
	
	public override void playAction (int actionIndex, List<string> pList)
	{

        switch (actionIndex) {
		case 0:
			// Uses the first parameter as the number of seconds, or 3 when none is given; a
			// non-numeric parameter makes float.Parse throw.
			float timerSec = pList.Count > 0 ? float.Parse(pList[0]) : 3;
			ts.start(timerSec);
                break;
		default:
			break;
		}

		ssc.onDetection = true;
	}
	
	public override void runSetupAction ()
	{

	}
	
	public override bool runDetection (int detectionIndex)
	{
        switch (detectionIndex)
        {
            case 0:
                return !ts.isStart;

        }

        return true;

    }
}

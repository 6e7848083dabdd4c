/*
 * Connects a Podium to the scene script: action 1 adds to the score, and detection 0 waits for the
 * player to stand behind the podium.
 */
using UnityEngine;
using System.Collections.Generic;

public class PodiumPD : DetectableAndPlayable {

    ScriptorSceneControl ssc;
	Podium ps;
	
	// Use this for initialization
	void Start () {
        ps = gameObject.GetComponent<Podium> ();
		ssc = GameObject.Find ("SceneControl").GetComponent<ScriptorSceneControl> ();
	}


    public override void playAction (int actionIndex, List<string> pList)
    {
		switch (actionIndex) {
		case 1:
			// addScore runs 0.7 seconds later, but onDetection is set at once.
			ps.Invoke("addScore", 0.7f);
			ssc.onDetection = true;
			break;
		default:
			ssc.onDetection = true;
			break;
		}

    }

    public override void runSetupAction ()
    {

    }

    public override bool runDetection (int detectionIndex)
    {
        switch (detectionIndex)
        {
            case 0:
                return ps.isPlayerBackpodium;
        }

        // Any other detection index passes immediately.
        return true;

    }

}

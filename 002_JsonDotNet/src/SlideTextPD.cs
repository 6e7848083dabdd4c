/*
 * Adapts SlideText to scene scripting: action 0 slides the first parameter's text, and detection
 * reports whether that slide has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideTextPD : DetectableAndPlayable {

    SlideText slideText;
    public ScriptorSceneControl ssc;
    // Use this for initialization
    void Start () {
        slideText = gameObject.GetComponent<SlideText>();
        // The controller is looked up by the object name "SceneControl" once at start.
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
	}

    public override void playAction(int actionIndex, List<string> pList)
    {
        switch (actionIndex)
        {
            case 0:
                // A missing or empty parameter starts no slide, which leaves actionComplete at its
                // previous value.
                if (pList.Count > 0)
                {
                    string input = pList[0];
                    if (input != string.Empty)
                    {
                        slideText.StartSlide(input);
                        break;
                    }
                }
                break;
        }
    }

    public override bool runDetection(int detectionIndex)
    {
        return slideText.actionComplete;
    }

    public override void runSetupAction()
    {
        
    }
}

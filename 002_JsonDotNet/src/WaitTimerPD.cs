/*
 * Scene object whose action 0 waits a given number of seconds. It starts a coroutine that marks
 * completion, counts down on a text mesh and a slider each frame, and exposes the remaining time
 * as the TimeLeft variable. Detection reports completion, and when a dialog's next button is
 * present it is disabled for the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaitTimerPD : DetectableAndPlayable {

    private bool actionComplete;
    private bool actionRunning;
    public float startTime;
    public TextMesh textM;
    public ScriptorSceneControl ssc;
    public Slider meter;
    private float duration;
    private UnityEngine.UI.Button button;

    // Use this for initialization
    void Start() {
        actionComplete = false;
        actionRunning = false;
        startTime = 0.0f;
        duration = 0;
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
        if (GameObject.Find("DC") != null) {
            button = GameObject.Find("DC").GetComponentInChildren<DialogBox>().nextButton;
        }
        initVariables();
    }

    // Update is called once per frame
    void Update() {
        if (actionRunning) {
            float t = startTime + duration - Time.time;
            variables["TimeLeft"].value = t.ToString();
            // ".#" drops the leading zero and keeps one decimal: 2.46 shows "2.5" and 0.3 shows
            // ".3".
            textM.text = t.ToString(".#");
            meter.value = t;
        }
    }

    public override void playAction(int actionIndex, List<string> pList) {
        Debug.Log(actionIndex + (pList.Count > 0 ? pList[0] : ""));
        switch (actionIndex) {
            case 0:
                // The first parameter is in seconds. No parameters means zero, and non-numeric
                // text makes float.Parse throw.
                float time = pList.Count > 0 ? float.Parse(pList[0]) : 0;

                StartCoroutine("DelayedCallback", time);
                getVariables();
                meter.maxValue = time;
                meter.value = time;
                duration = time;
                startTime = Time.time;
                actionRunning = true;
                actionComplete = false;
                if (button != null)
                    button.interactable = false;
                break;
        }
        // Set for every action index, not only 0.
        ssc.onDetection = true;
    }

    /// <summary>
    /// The same flag answers every detection index.
    /// </summary>
    public override bool runDetection(int detectionIndex) {
        return actionComplete;
    }


    public override void runSetupAction() {
        float t;
        // Shows the stored TimeLeft only if it parses as a number.
        if (float.TryParse(variables["TimeLeft"].value, out t)) {
            textM.text = t + "";
        }
    }

    IEnumerator DelayedCallback(float time) {
        yield return new WaitForSeconds(time);
        actionComplete = true;
        actionRunning = false;
        if (button != null)
            button.interactable = true;
    }

}

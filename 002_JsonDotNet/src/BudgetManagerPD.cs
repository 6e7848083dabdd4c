/*
 * Routes the AdjustBudget action to BudgetManager, taking the amount from the first parameter; a
 * value that doesn't parse as an int changes nothing. Detection reports the manager's
 * actionComplete flag, which stays true after the first adjustment.
 */
using System.Collections.Generic;
using UnityEngine;


public class BudgetManagerPD : DetectableAndPlayable {

    BudgetManager bm;
    ScriptorSceneControl ssc;

    private void Start()
    {
        bm = gameObject.GetComponent<BudgetManager>();
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
    }

    public override object getObject()
    {
        return bm;
    }
    public override void playAction(int actionIndex, List<string> pList)
    {
        switch (actionIndex)
        {
            // Other action indexes are ignored.
            case ((int)ListOptions.Display.AdjustBudget):
                int amount;
                bool success = int.TryParse(pList[0], out amount);
                if (success)
                {
                    bm.AdjustBudget(amount);
                }
                break;
            default:
                break;
        }
    }

    public override void runSetupAction()
    {
    }

    public override bool runDetection(int detectionIndex)
    {
        return bm.actionComplete;
    }
}

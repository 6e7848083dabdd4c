/*
 * Runs a math action during play: pList[0] names the target variable and pList[1] is an
 * expression. The current value is the session's stored int when present, otherwise the name
 * evaluated as an expression. The result is saved to the session as an int and, for names shaped
 * like Object:field, copied into matching scene props. Setting onDetection at the end is what
 * makes runDetection report completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class MathPD : DetectableAndPlayable {

    ScriptorSceneControl ssc;
    Math m;
    // Use this for initialization
    void Start () {
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
        m = transform.GetComponent<Math>();
        running = false;
    }
    public override void playAction(int actionIndex, List<string> pList)
    {
        float ans = 0;
        // With fewer than two parameters no calculation happens, but completion is still
        // signalled.
        if (!pList.IsNullOrEmpty() && pList.Count > 1)
        {
            string savedName = pList[0];
            Dictionary<string, string> dictionary = IteratorUtilities.allVariables();
            float operand = Math.parseEquationString(pList[1], dictionary);
            float current = Math.parseEquationString(savedName, dictionary);
            if (GameControl.instance.session.HasInt(savedName))
            {
                current = GameControl.instance.session.GetInt(savedName);
            }
            // Action indexes 0 to 4 are add, subtract, multiply, divide and assign; for example,
            // stored 5 with action 0 and "3" gives 8. Any other index leaves ans at 0.
            switch (actionIndex)
            {
                case 0:
                    ans = current + operand;
                    break;
                case 1:
                    ans = current - operand;
                    break;
                case 2:
                    ans = current * operand;
                    break;
                case 3:
                    ans = current / operand;
                    break;
                case 4:
                    ans = operand;
                    break;

            }
            // The cast truncates: 7 / 2 saves 3, while the props below receive "3.5".
            GameControl.instance.session.Save(savedName, (int)ans);

            string name = savedName.Replace("[", "").Replace("]", "");
            string[] ident = name.Split(':');
            if (ident.Length > 1)
            {
                // The prefix Custom is looked up as the scene object named Math.
                if (ident[0] == "Custom")
                    ident[0] = "Math";
                DetectableAndPlayable[] furn = IteratorUtilities.iterator.furnitureHolder.GetComponentsInChildren<DetectableAndPlayable>();
                foreach (DetectableAndPlayable d in furn)
                {
                    if (d.gameObject.name == ident[0])
                    {
                        if (d.variables.ContainsKey(ident[1]))
                        {
                            d.variables[ident[1]].value = ans + "";
                            d.updateVisual();
                        }
                        string total = savedName.Replace("[", "").Replace("]", "");
                        if (d.variables.ContainsKey(total))
                        {
                            d.variables[total].value = ans + "";
                            d.updateVisual();
                        }

                    }
                }
            }
        }
        running = false;
        ssc.onDetection = true;
    }

    public override bool runDetection(int detectionIndex)
    {
        return ssc.onDetection;
    }

    public override void runSetupAction()
    {
    }

    public override object getObject()
    {
        return m;
    }
}

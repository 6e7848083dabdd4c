/*
 * Builds an editing panel for the variables of the owner's DetectableAndPlayable. Each time the
 * component is enabled, it clears the old rows and creates a label and an input field per variable
 * under the 'Varis' child. The template input field also serves as the editor for the owner's
 * reference name. SaveValues copies the edited texts back into the component's variables and value
 * list, then calls runSetupAction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class VariableAssigner : MonoBehaviour
{
    private Dictionary<string, string> variables;
    public Math math;
    public int xSpace;
    public int ySpace;
    public GameObject owner;
    public List<Text> vNames;
    public Text start;
    public Dictionary<Text, InputField> currentVaris;
    public List<InputField> currentInputs;
    public GameObject inputFieldInstance;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    public void RemoveAll()
    {   //remove any currently spawned
        foreach (Transform child in start.transform.parent.Find("Varis"))
        {
            Destroy(child.gameObject);
        }   
    }

    /// <summary>
    /// GetComponentsInChildren includes the 'Varis' transform itself, so that one is skipped by
    /// name and only its descendants are destroyed.
    /// </summary>
    void OnEnable()
    {
        
        Transform[] trs = transform.Find("Varis").GetComponentsInChildren<Transform>();
        foreach (Transform t in trs)
        {
           if (t.name != "Varis")
            {
                Destroy(t.gameObject);
            }           
        }
        
        currentVaris = new Dictionary<Text, InputField>();
        vNames = new List<Text>();
        if (owner != null)
        {
            DetectableAndPlayable dap = owner.GetComponent<DetectableAndPlayable>();
            if (dap != null)
            {
                if (dap.variables == null)
                {
                    dap.getVariables();
                }
                variables = dap.variables.IgnoreTypes();
                float ySpacing = Screen.height / 4f;
                foreach (string varName in variables.Keys)
                {  //create name for each variable
                    Text text = Instantiate(start);
                    text.transform.SetParent(start.transform.parent.Find ("Varis"));
                    vNames.Add(text);
                    // Rows stack downward: row n, counted from 1, sits at y = -ySpace*(n-1) - 150,
                    // and its field is placed 210 units to the right of the label.
                    text.transform.localPosition = new Vector3(xSpace - 300, -ySpace * (vNames.Count - 1) - 150, 0);
                    text.transform.localScale = new Vector3(.75f, .75f, 1f);
                    // Names containing a dot show only the segment after the first dot:
                    // 'Door.open' shows 'open'.
                    if (varName.Contains("."))
                    {
                        string[] parts = varName.Split('.');
                        text.text = parts[1];
                    }
                    else
                    {
                        text.text = varName;
                    }
                    GameObject inputObject = Instantiate(inputFieldInstance);
                    inputObject.transform.parent = start.transform.parent.Find("Varis");
                    inputObject.transform.localPosition = new Vector3(text.transform.localPosition.x + 210, text.transform.localPosition.y, 0);
                    inputObject.transform.localScale = new Vector3(.75f, .75f, 1f);
                    InputField inp = inputObject.GetComponent<InputField>();
                    inp.text = variables[varName];
                    //and variable value
                    currentVaris.Add(text, inp);
                }
            }
            // The template input field holds the reference name; SaveValues reads it back from the
            // same field.
            inputFieldInstance.GetComponent<InputField>().text = owner.GetComponent <GenericObjectActions>().refrenceName;
        }
    }

    /// <summary>
    /// Pairs the i-th input row with the i-th key of variables, which relies on currentVaris and
    /// variables enumerating in the order OnEnable filled them; i also indexes variableValues.
    /// </summary>
    public void SaveValues()
    {
        DetectableAndPlayable da = owner.GetComponent<DetectableAndPlayable>();
        owner.GetComponent<GenericObjectActions>().refrenceName = inputFieldInstance.GetComponent<InputField>().text;
        int i = 0;
        foreach (Text t in currentVaris.Keys)
        {
            if (da != null)
            {
                da.variables[variables.Keys.ElementAt(i)].value = currentVaris[t].text;
                da.variableValues[i] = currentVaris[t].text;
                i++;
            }
        }
        if (da != null)
            da.runSetupAction();
    }
}

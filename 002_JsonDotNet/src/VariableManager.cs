/*
 * Holds every script variable as owner name to variable name to value and type, and shows them as
 * a panel of editable rows. LoadVariables fills the table from the scene's furniture plus the
 * saved custom variables. In the scriptor, Update copies each row's edits back every frame. Values
 * are addressed as "owner:name", and SetNewValueForVariableAndUpdate substitutes such references
 * inside an expression before storing the result and making the owning object refresh. The class
 * also handles the line dragged from a variable node and the math dropdown that opens where it is
 * released.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class VariableManager : MonoBehaviour {
    public RectTransform content;
    public Transform variableHolder;
    public Transform variableLinesHolder;
    public GameObject visualVariablePrefab;
    public GameObject worldVisualVariablePrefab;
    public GameObject mathPrefab;
    public GameObject ownerLabelPrefab;
    public Transform furnitureHolder;
    public MathSelector mathDropdown;
    public Dictionary<GameObject, VariableNode[]> variableLines;
    /// <summary>
    /// Maps an owner name to the scene object whose variables it holds, so a changed value can be
    /// pushed back and that object's setup action rerun.
    /// </summary>
    public Dictionary<string, DetectableAndPlayable> displayNameToAction;
    private bool open;
    private SlideOpenClosed panelSlider;
    /// <summary>
    /// Owner name to (variable name to value and type). "Custom" holds user-defined variables not
    /// tied to any object.
    /// </summary>
    public Dictionary<string, Dictionary<string, ValueAndType>> variables;
    private Dropdown ownersDropdown;
    public List<GameObject> visualVariables;
    public GameObject mouseLine;
    private GameObject source;
    public bool connectedToSet;
    private int currentOwner;
    public List<string> otherScriptVariables;
    /// <summary>
    /// True registers with ScriptorControl and enables the per-frame sync and line handling; false
    /// registers with GameControl.
    /// </summary>
    public bool inScriptor = true;
    public static VariableManager instance;


    // Use this for initialization
    void Start() {
        instance = this;
        panelSlider = transform.GetComponent<SlideOpenClosed>();
        variables = new Dictionary<string, Dictionary<string, ValueAndType>>();
        // "Custom" exists after Start, which SelectOwner's index 1 relies on.
        variables.Add("Custom", new Dictionary<string, ValueAndType>());
        ownersDropdown = transform.GetComponentInChildren<Dropdown>();
        visualVariables = new List<GameObject>();
        variableLines = new Dictionary<GameObject, VariableNode[]>();
        displayNameToAction = new Dictionary<string, DetectableAndPlayable>();
        if (inScriptor) {
            ScriptorControl.instance.variableManager = this;
        } else {
            GameControl.instance.variableManager = this;
        }
        currentOwner = 0;
        otherScriptVariables = new List<string>();
    }

    // Update is called once per frame
    void Update() {
        if (inScriptor) {
            open = panelSlider.isOpen();
            // Objects without a VisualVariable are skipped. Each other row overwrites or adds its
            // entry under its owner, so panel edits reach the table within a frame.
            foreach (GameObject go in visualVariables) {
                VisualVariable vw = go.GetComponent<VisualVariable>();
                if (vw != null) {
                    Dictionary<string, ValueAndType> actionVars = variables[vw.owner];
                    Debug.Log(vw.displayName);
                    if (actionVars.ContainsKey(vw.displayName)) {
                        ValueAndType vt = actionVars[vw.displayName];
                        vt.value = vw.value;
                        vt.type = vw.type;
                        actionVars[vw.displayName] = vt;
                    } else {
                        ValueAndType vt = new ValueAndType(vw.value, vw.type);
                        actionVars.Add(vw.displayName, vt);
                    }
                }


            }

            // When the button is released while a line exists and the dropdown is hidden, the
            // dropdown opens at the mouse (keeping its own z). The line is then re-aimed at the
            // dropdown, and the line's source node becomes its starting node.
            if (mouseLine != null && Input.GetMouseButtonUp(0) && !mathDropdown.gameObject.activeSelf) {
                mathDropdown.gameObject.SetActive(true);
                mathDropdown.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition).XY().XYSetZ(mathDropdown.transform.position.z);
                mouseLine.GetComponent<Line>().target = mathDropdown.gameObject;
                mathDropdown.startingNode = mouseLine.GetComponent<Line>().source.GetComponent<VariableNode>();
            }

            // A press outside the open dropdown, or connectedToSet being raised, closes the
            // dropdown, clears the flag and destroys the pending line.
            if ((mathDropdown.gameObject.activeSelf && Input.GetMouseButtonDown(0) && !mathDropdown.highlighted) || connectedToSet) {

                mathDropdown.gameObject.SetActive(false);
                connectedToSet = false;
                Destroy(mouseLine);
            }
        }
    }

    /// <summary>
    /// "All" is always option 0, so option i for i of 1 or more is the (i-1)th owner in the order
    /// variables.Keys enumerates them.
    /// </summary>
    void SetOwners(List<string> ownerNames) {
        ownersDropdown.ClearOptions();
        List<string> temp = new List<string>();
        temp.Add("All");
        temp.AddRange(ownerNames);
        ownersDropdown.AddOptions(temp);
    }

    /// <summary>
    /// variableName must be "owner:name". Each "owner:name" reference in newValue is replaced by
    /// its current value, longest keys first, so a key that prefixes another cannot clobber it.
    /// With A:x=2 and A:x2=5, "A:x2+1" becomes "5+1", not "22+1". Number variables store the
    /// parser's evaluated result as text; other types store the substituted text.
    /// </summary>
    public void SetNewValueForVariableAndUpdate(string variableName, string newValue) {
        string[] vars = variableName.Split(':');
        string owner = vars[0];
        string varName = vars[1];
        if (variables.ContainsKey(owner)) {
            Dictionary<string, ValueAndType> actionVars = variables[owner];
            if (actionVars.ContainsKey(varName)) {
                Dictionary<string, string> allVars = AllVariables();
                foreach (string var in allVars.Keys.OrderByDescending(k => k.Length)) {
                    if (newValue.Contains(var)) {
                        newValue = newValue.Replace(var, allVars[var]);
                    }
                }

                var ep = new TELVOZO.ExpressionParser.ExpressionParser();
                ValueAndType vt = actionVars[varName];
                vt.value = vt.type == VariableType.Number ? ep.EvaluateExpression(newValue).Value + "" : newValue;
                actionVars[varName] = vt;
                variables[owner] = actionVars;
            }
        }
        // Runs whenever the owner has an action object, even if the variable was not found, so the
        // object re-reads its values and reruns setup.
        if (displayNameToAction.ContainsKey(owner)) {
            DetectableAndPlayable dap = displayNameToAction[owner];
            dap.UpdateVariablesFromManager();
            dap.runSetupAction();
        }
    }

    /// <summary>
    /// Creates the owner's inner table on first use. A repeated name for the same owner makes
    /// Dictionary.Add throw.
    /// </summary>
    public void AddVariableData(string owner, string variableName, string variableValue, VariableType type) {
        if (variables.ContainsKey(owner)) {
            Dictionary<string, ValueAndType> actionVariables = variables[owner];
            ValueAndType vt = new ValueAndType();
            vt.value = variableValue;
            vt.type = type;
            actionVariables.Add(variableName, vt);
            variables[owner] = actionVariables;
        } else {
            Dictionary<string, ValueAndType> actionVariables = new Dictionary<string, ValueAndType>();
            ValueAndType vt = new ValueAndType();
            vt.value = variableValue;
            vt.type = type;
            actionVariables.Add(variableName, vt);
            variables.Add(owner, actionVariables);
        }
    }

    public void AddVariableData(string owner, string variableName, ValueAndType vt) {
        AddVariableData(owner, variableName, vt.value, vt.type);
    }

    public void SetDropDown() {
        SetOwners(new List<string>(variables.Keys));
    }

    /// <summary>
    /// Destroys every current row and label, then rebuilds. Index 0 shows all owners, 1 shows
    /// "Custom", and any other index looks the owner up by the option's label text.
    /// </summary>
    public void SelectOwner(int index) {
        currentOwner = index;
        foreach (GameObject go in visualVariables) {
            Destroy(go);
        }
        visualVariables.Clear();

        Dictionary<string, Dictionary<string, ValueAndType>> ownVar = new Dictionary<string, Dictionary<string, ValueAndType>>();
        if (index == 0) {
            ownVar = variables;
        } else if (index == 1) {
            Debug.Log(variables.ContainsKey("Custom"));
            ownVar.Add("Custom", variables["Custom"]);
        } else {
            string owner = ownersDropdown.options[index].text;
            ownVar.Add(owner, variables[owner]);
        }
        AddVisualVariables(ownVar);
    }

    public void RefreshOwner() {
        SelectOwner(currentOwner);
    }

    /// <summary>
    /// Rows sit 100 units apart, counted by a single counter across all owners that advances only
    /// per variable. Each owner with variables gets a label 35 units above its first row. Example:
    /// owner A with two variables puts its label at -10 and its rows at -45 and -145; owner B's
    /// label then lands at -210 and its first row at -245.
    /// </summary>
    void AddVisualVariables(Dictionary<string, Dictionary<string, ValueAndType>> varis) {
        int i = 0;
        foreach (string owner in varis.Keys) {
            Dictionary<string, ValueAndType> vars = varis[owner];
            if (vars.Keys.Count > 0) {
                GameObject label = Instantiate(ownerLabelPrefab);
                label.transform.parent = content;
                label.transform.localPosition = new Vector3(0, -100 * i - 10);
                label.GetComponent<Text>().text = owner;
                visualVariables.Add(label);
            }
            foreach (string s in vars.Keys) {
                GameObject go = Instantiate(visualVariablePrefab);
                go.transform.parent = content;
                go.transform.localPosition = new Vector3(0, -100 * i - 45);
                // Scale is reset after reparenting, because assigning parent this way keeps the
                // world scale.
                go.transform.localScale = new Vector3(1, 1, 1);
                VisualVariable v = go.GetComponent<VisualVariable>();
                v.manager = this;
                v.displayName = s;
                ValueAndType vt = vars[s];
                v.value = vt.value;
                v.type = vt.type;
                v.Setup(owner);
                i++;
                visualVariables.Add(go);
            }
        }
    }

    /// <summary>
    /// Turns a panel row into a world sticker under the mouse, placed in variableHolder and already
    /// dragging. Its sticker gets a new variable state node carrying the owner, the name and the
    /// current value as newValue, and it joins the sticker list.
    /// </summary>
    public void WorldSpaceVisualVariable(VisualVariable v) {
        GameObject go = Instantiate(worldVisualVariablePrefab);
        VisualVariable vw = go.GetComponent<VisualVariable>();
        vw.Set(v);
        Vector3 wo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        go.transform.position = new Vector3(wo.x, wo.y, go.transform.position.z);
        go.transform.parent = variableHolder;
        vw.BeginDragging();

        DraggableSticker ds = vw.GetComponent<DraggableSticker>();
        ds.state = StateFactory.createStateWithPrefab(worldVisualVariablePrefab, IteratorUtilities.sm);
        VariableStateNode vs = ds.state as VariableStateNode;
        vs.displayName = vw.displayName;
        vs.owner = vw.owner;
        vs.newValue = vw.value;

        IteratorUtilities.sm.stickers.Add(go);

    }

    /// <summary>
    /// Starts a line from source with no target yet, and remembers source for ConnectVariableLine.
    /// </summary>
    public void DrawVariableLine(GameObject source) {
        ScriptorControl.instance.stickerManager.connect(source, null, false, true);
        this.source = source;
    }
    /// <summary>
    /// The link's then flag comes from the target node, or from the source node when useSource is
    /// set. Without a prior DrawVariableLine, only a log message results.
    /// </summary>
    public void ConnectVariableLine(GameObject target, bool useSource = false) {
        if (source != null) {
            if (!useSource) {
                ScriptorControl.instance.stickerManager.connect(source, target, target.GetComponent<VariableNode>().then, true);
            } else {
                ScriptorControl.instance.stickerManager.connect(source, target, source.GetComponent<VariableNode>().then, true);

            }
        } else {
            Debug.Log("No Source");
        }
    }

    public void LoadVariables() {
        MadScene scene;
        if (IteratorUtilities.states != null)
            scene = IteratorUtilities.states.scene;
        else
            scene = IteratorUtilities.scene;

        variables = new Dictionary<string, Dictionary<string, ValueAndType>>();

        displayNameToAction = new Dictionary<string, DetectableAndPlayable>();

        // Falls back to the scene object named "Furniture". Every child must carry
        // GenericObjectActions, whose reference name becomes the owner key.
        if (furnitureHolder == null) {
            furnitureHolder = GameObject.Find("Furniture").transform;
        }
        for (int i = 0; i < furnitureHolder.childCount; i++) {
            Transform t = furnitureHolder.GetChild(i);
            string objectName = t.GetComponent<GenericObjectActions>().refrenceName;
            DetectableAndPlayable dap = t.GetComponent<DetectableAndPlayable>();
            // Only objects with a non-null variable table are registered; two with the same
            // reference name make Dictionary.Add throw.
            if (dap != null) {
                if (dap.variables != null) {
                    displayNameToAction.Add(objectName, dap);

                    foreach (string varName in dap.variables.Keys) {
                        AddVariableData(objectName, varName, dap.variables[varName]);
                    }
                    dap.updateVisual();
                    // Outside the scriptor, the object first pulls values from the manager before
                    // its setup action runs.
                    if (!inScriptor)
                        dap.UpdateVariablesFromManager();
                    dap.runSetupAction();
                }
            }
        }

        // Custom variables come only from saved scene states and are added after the furniture, so
        // here "Custom" is the last owner key.
        CustomVariables customVars = IteratorUtilities.states != null ? IteratorUtilities.states.customVariables : null;
        Dictionary<string, ValueAndType> vars = new Dictionary<string, ValueAndType>();
        if (customVars != null) {
            foreach (Variable v in customVars.variables) {
                vars.Add(v.name, new ValueAndType(v.value, v.type));
            }
        }
        variables.Add("Custom", vars);

    }

    /// <summary>
    /// Flattens the table to "owner:name" to value text. Saved custom variables fill in only names
    /// the live table lacks, so live values win.
    /// </summary>
    public Dictionary<string, string> AllVariables() {
        Dictionary<string, string> vars = new Dictionary<string, string>();
        foreach (string owner in variables.Keys) {
            Dictionary<string, ValueAndType> actionVars = variables[owner];
            foreach (string name in actionVars.Keys) {
                vars.Add(owner + ":" + name, actionVars[name].value);
            }
        }
        if (IteratorUtilities.states != null && IteratorUtilities.states.customVariables != null) {
            foreach (Variable var in IteratorUtilities.states.customVariables.variables) {
                if (!vars.ContainsKey("Custom:" + var.name))
                    vars.Add("Custom:" + var.name, var.value);
            }
        }

        return vars;
    }

    /// <summary>
    /// Expects "owner:name" and returns "None" when the owner or the name is absent.
    /// </summary>
    public string GetVariableValue(string var) {
        string value = "None";
        string[] vars = var.Split(':');
        string owner = vars[0];
        if (variables.ContainsKey(owner)) {
            Dictionary<string, ValueAndType> actionVars = variables[owner];
            string varName = vars[1];
            if (actionVars.ContainsKey(varName)) {
                value = actionVars[varName].value;
            }
        }
        return value;
    }

    /// <summary>
    /// Lists "owner:name" for a saved scene state rather than the live table. It gives the state an
    /// empty custom list if it had none and keeps the result in otherScriptVariables.
    /// </summary>
    public List<string> AllVariablesFromSceneState(SceneStates st) {
        List<string> vars = new List<string>();
        foreach (Furniture f in st.scene.furniture) {
            if (f.variables != null) {
                foreach (string key in f.variables.Keys) {
                    vars.Add(f.refrenceName + ":" + key);
                }
            }
        }
        if (st.customVariables == null)
            st.customVariables = new CustomVariables(new List<Variable>());
        foreach (Variable v in st.customVariables.variables) {
            vars.Add("Custom:" + v.name);
        }
        otherScriptVariables = vars;
        return vars;
    }


}

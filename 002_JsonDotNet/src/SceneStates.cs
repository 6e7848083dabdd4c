/*
 * Holds one scene's state graph as StateNode objects keyed by integer id, plus the scene, custom
 * variables and an optional character manipulator. Nodes convert to and from string dictionaries:
 * NodeFromDict picks the node class from the "type" entry. start() turns the dictionary into a
 * list and takes its first entry as the current state. makeJson flattens everything into a
 * SceneSavedStates and stores it as indented JSON. RunManipulation randomly renames scene
 * furniture.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneStates {
    public Dictionary<int,StateNode> dictNodes;
    public StateNode currentState;
    public MadScene scene;
    public CustomVariables customVariables;
    public bool started;
    public bool startedVari;
    public List<StateNode> stateList;
    public string descriptorName;
    public Manipulation manipulator;

    /// <summary>
    /// The dictionary is copied but still holds the same nodes. stateList gets new StateNode
    /// copies, while currentState keeps pointing at the source's node. ss2.stateList must not be
    /// null, which start() guarantees.
    /// </summary>
    public SceneStates(SceneStates ss2)
    {
        dictNodes = new Dictionary<int, StateNode>(ss2.dictNodes);
        currentState = ss2.currentState;
        scene = ss2.scene;
        stateList = new List<StateNode>();
        customVariables = ss2.customVariables;
        descriptorName = ss2.descriptorName;
        manipulator = ss2.manipulator;
        foreach (StateNode s in ss2.stateList)
        {
            stateList.Add(new StateNode(s));
        }
        started = ss2.started;
    }

    /// <summary>
    /// stateList stays null until start() builds it.
    /// </summary>
    public SceneStates(Dictionary<int, StateNode> states)
    {
        this.dictNodes = states;
        started = false;
    }

    public SceneStates(MadScene scne = null)
    {
        started = false;
        this.dictNodes = new Dictionary<int,StateNode>();
        this.scene = scne;
    }

    /// <summary>
    /// Newtonsoft.Json uses this constructor when deserializing, matching parameter names to JSON
    /// property names.
    /// </summary>
    [Newtonsoft.Json.JsonConstructor()]
    public SceneStates(Dictionary<int, StateNode> dictNodes, StateNode currentState, bool started, MadScene scene, CustomVariables customVariables, string descriptorName)
    {
        this.dictNodes = dictNodes;
        this.currentState = currentState;
        this.started = started;
        this.scene = scene;
        this.customVariables = customVariables;
        this.descriptorName = descriptorName;
    }

    public static Dictionary<string, string> DictFromNode(StateNode sn)
    {
        Dictionary<string, string> states = new Dictionary<string, string>();
        string type = sn.type;
        states = sn.toDict(states);
        return states;
    }

    /// <summary>
    /// Matching is case-sensitive ("Math" but "dialogue"). An unknown type returns null, and a
    /// dictionary without a "type" key throws.
    /// </summary>
    public static StateNode NodeFromDict(Dictionary<string, string> node)
    {
        string type = node["type"];

        if (type == "dialogue")
        {
            DialogStateNode dsn = new DialogStateNode();
            dsn.fromDict(node);
            return dsn;
        }
        if (type == "if")
        {
            IfStateNode ifsn = new IfStateNode();
            ifsn.fromDict(node);
            return ifsn;
        }
        if (type == "choice")
        {
            ChoiceStateNode csn = new ChoiceStateNode();
            csn.fromDict(node);
            return csn;
        }
        if (type == "action")
        {
            ActionStateNode asn = new ActionStateNode();
            asn.fromDict(node);
            return asn;
        }
        if (type == "end")
        {
            EndStateNode esn = new EndStateNode();
            esn.fromDict(node);
            return esn;
        }
        if (type == "variable")
        {
            VariableStateNode vsn = new VariableStateNode();
            vsn.fromDict(node);
            return vsn;
        }
        if (type == "Math")
        {
            MathStateNode msn = new MathStateNode();
            msn.fromDict(node);
            return msn;
        }
        return null;
    }

    public void start()
    {
        stateList = new List<StateNode>();
        foreach (int num in dictNodes.Keys)
        {
            StateNode sn = dictNodes[num];
            stateList.Add(sn);
        }
        // The first state is whichever key the dictionary yields first. An empty dictionary makes
        // this index throw.
        currentState = stateList[0];
        started = true;

    }

    public void makeJson(string name)
    {
        SceneSavedStates sss = MakeSaveState();
        string json = Newtonsoft.Json.JsonConvert.SerializeObject(sss, Newtonsoft.Json.Formatting.Indented);
        // Saved under the current project's name from GameControl and the given scene name.
        SaveToPrefs.changeSceneJSON(GameControl.instance.projectName, name, json);
    }

    public void RunManipulation()
    {
        if(manipulator != null)
        {
            foreach (string initialCharacter in manipulator.characterManipulations.Keys)
            {
                // r runs from 0 to Count+1, and 0 or 1 keep the original. With three alternatives,
                // r is 0..4: a 2/5 chance of no change and 1/5 for each replacement.
                int r = Random.Range(0, manipulator.characterManipulations[initialCharacter].Count + 2);
                if (r >= 2)
                {
                    string newCharacter = manipulator.characterManipulations[initialCharacter][r-2];
                    foreach (Furniture fur in scene.furniture)
                    {
                        if (fur.name == initialCharacter)
                        {
                            // The text from the last '(' onward is kept: "Chair (1)" with "Table"
                            // becomes "Table(1)". A name without '(' gives -1, which Remove
                            // rejects with an exception.
                            int suffixIndex = fur.name.LastIndexOf("(");
                            string suffix = fur.name.Remove(0, suffixIndex);
                            fur.name = newCharacter+suffix;
                            Debug.Log(fur.name);
                        }
                    }
                }
            }
        }
        Debug.Log("manipulated");
    }

    /// <summary>
    /// Only the nodes are converted to string dictionaries. Scene, variables and manipulator are
    /// passed by reference.
    /// </summary>
    SceneSavedStates MakeSaveState()
    {
        SceneSavedStates sss = new SceneSavedStates();
        sss.scene = scene;
        sss.started = started;
        sss.startedVari = startedVari;
        sss.dictNodes = new Dictionary<int, Dictionary<string, string>>();
        sss.customVariables = customVariables;
        sss.descriptorName = descriptorName;
        sss.manipulator = manipulator;
        foreach (KeyValuePair<int, StateNode> keyValPair in dictNodes) {
            sss.dictNodes.Add(keyValPair.Key, keyValPair.Value.toDict(new Dictionary<string, string>()));
        }

        return sss;
    }


}

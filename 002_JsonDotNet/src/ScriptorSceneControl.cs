/*
 * Plays a scripted scene frame by frame as a state machine. Start registers this control, picks
 * the script name from a save-load setting or from request parameters, and shows a blocker while
 * resources load. Update then loads the script once, waits for IteratorUtilities to expose the
 * scene and states, and starts the states on the first frame after loading. After that, each frame
 * either advances from a finished node or runs the current one. Choice nodes put their shuffled
 * available choices into a shared list, and choiceChosen picks from that list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Xml.Serialization;

public class ScriptorSceneControl : MonoBehaviour {

	public DialogBox db;

	[HideInInspector]
    public bool onDetection;
	[HideInInspector]
    public bool switchToNext;
	[HideInInspector]
    public int nextChoice;

	public int currentNodeIndex;
	public VariableManager variableManager;

	public string JsonFileName;

	/// <summary>
	/// Set once an end node has run; from then on Update does nothing.
	/// </summary>
	private bool endingScene = false;
	/// <summary>
	/// Index into the shuffled choices list, not into the node's own list; Start sets it to 1 and
	/// Update resets it to 0 when it is out of range.
	/// </summary>
	public int choiceChosen;
	public string choiceChosenText;

	public Sprite dizzyHead;

	public GameObject choicesHolder;
	[HideInInspector]
	public int xmlIndex;

	public GameObject dialogueCanvas;
	public SceneStates sceneStates;
	MadScene scene;

	bool init = false;

	/// <summary>
	/// Choices currently offered; filled when a choice node runs and cleared after the pick is
	/// applied.
	/// </summary>
	List<IndexAndContent> choices;

	public GameObject furnitureHolder;
	private bool isSceneLoaded;
	/// <summary>
	/// Looked up by an action node's target name when that node runs; a missing name throws
	/// KeyNotFoundException.
	/// </summary>
	public Dictionary<string, DetectableAndPlayable> actionFurniture;
	public Dictionary<string, GameObject> allFurniture;

    [HideInInspector]
    public int currStateIndex = -1;

	public GameObject blockerPanel;

	public GameObject authoringToolsUI;

	// Use this for initialization
	void Start () {
		db = this.dialogueCanvas.GetComponentInChildren<DialogBox>();

		GameControl.instance.scriptorSceneControl = this;

		init = false;

		currentNodeIndex = 0;
		choiceChosen = 1;
		choices = new List<IndexAndContent> ();

		AllSceneProps.initialized = false;

		// A save-load name wins. Request parameters are used only when no name was set and the
		// image control was set from them; the blocker then stays up until the resources finish
		// loading.
		if (SceneSaveLoad.setScriptorName) {
			this.JsonFileName = SceneSaveLoad.scriptorSaveName;
		}

		IteratorUtilities.iterator = this;
		clearBlocker ();
		if (!SceneSaveLoad.setScriptorName && GameControl.instance.resources.myLoadImageControl.setFromRequestParameters) {
			this.JsonFileName = RequestParameters.GetValue ("script");
			addBlocker ();
			GameControl.instance.StartCoroutine (GameControl.instance.resources.myLoadImageControl.loadImageListIntoResourceLibrary ());
		}

		authoringToolsUI.SetActive (true);
	}

	/// <summary>
	/// Update waits on this before doing anything else.
	/// </summary>
	bool resourceListLoaded() {
		return !GameControl.instance.resources.myLoadImageControl.loadingIt;
	}

	void addBlocker() {
		this.blockerPanel.SetActive (true);
		Debug.Log ("Start the loading process");
	}

	void clearBlocker() {
		if (this.blockerPanel.activeSelf) {
			this.blockerPanel.SetActive (false);
		}
	}

	// Update is called each frame.
	void Update () {

		// Nothing happens until a save-load instance exists, the scene has not ended and resources
		// are loaded.
		if (SceneSaveLoad.instance != null && !endingScene && resourceListLoaded()) {
			
        // Starts loading the named script once; init keeps later frames from loading it again.
        if (this.JsonFileName != string.Empty && !init) {
				Debug.Log (JsonFileName);
                SceneSaveLoad.instance.loadFromS (this.JsonFileName);
				Debug.Log ("loading json scene");
				init = true;
            }
		
			// Loading finishes elsewhere; the scene and states are only picked up here once
			// IteratorUtilities holds both.
			if ((IteratorUtilities.scene != null) && (IteratorUtilities.states != null)) {
				sceneStates = IteratorUtilities.states;
				scene = IteratorUtilities.scene;

				clearBlocker ();

				if (this.sceneStates.started && SceneSaveLoad.doneLoading) {

					// If nodes are marked done at once, so the branch below evaluates them in the
					// same frame.
					if (sceneStates.currentState.getType () == "if") {
						sceneStates.currentState.done = true;
					}

					// The start node, index 0, advances without needing done.
					if (sceneStates.currentState.done 
						|| sceneStates.currentState.index == 0) {

						// Only the start state does not have a done.
						if (sceneStates.currentState.index == 0) {
							// Variable values handed over from outside are applied once, at the
							// start node, and then dropped.
							if (IteratorUtilities.passedVariableValues != null) {
								
								foreach (string varName in IteratorUtilities.passedVariableValues.Keys) {
									GameControl.instance.variableManager.SetNewValueForVariableAndUpdate (varName, IteratorUtilities.passedVariableValues [varName]);
								}
						
								IteratorUtilities.passedVariableValues = null;
							}	

							choicesHolder.SetActive(false);
						}


						// If there are responses.
						if (!choices.IsNullOrEmpty ()) {

							// Example: with two offered choices and choiceChosen 2, the pick falls
							// back to choice 0.
							if (choices.Count <= this.choiceChosen) {
								this.choiceChosen = 0;
							}

							// This is the index of the chosen option in node.choices List
							if (choices.Count > this.choiceChosen) {
								ChoiceStateNode myChoiceNode = (sceneStates.currentState as ChoiceStateNode);
								// Marks the picked entry on the choice node, writes the node back
								// into dictNodes, then jumps to the node index stored with that
								// entry.
								myChoiceNode.choices.SetChoiceAsPicked (choices [this.choiceChosen]);
								sceneStates.dictNodes [myChoiceNode.index] = myChoiceNode;

								sceneStates.currentState = sceneStates.dictNodes[choices[this.choiceChosen].index];
								sceneStates.currentState.done = false;

								this.dialogueCanvas.GetComponentInChildren<DialogBox> ().ClearChoices ();
								Debug.Log ("ran");
							}
							choicesHolder.SetActive(false);

							choices.Clear ();
						}

						// If there are no responses.
						else {
							
							// A choice node with no offered choices, as in an open response, moves
							// to its next node and hides the response input.
							if (sceneStates.currentState.getType () == "choice") {
								ChoiceStateNode myChoiceNode = (sceneStates.currentState as ChoiceStateNode);
								sceneStates.currentState = sceneStates.dictNodes[myChoiceNode.next];
								sceneStates.currentState.done = false;

								this.dialogueCanvas.GetComponentInChildren<DialogBox> ().TurnOffOpenResponse ();
							}

							else if (sceneStates.currentState.getType () == "if") {
								// run evaluates the condition into tru. False goes to nextF; true
								// goes to next if it exists, and otherwise the if node stays
								// current and an error is logged.
								bool wasTrue = sceneStates.currentState.tru;
								sceneStates.currentState.run (null);
								if (!sceneStates.currentState.tru) {
									IfStateNode myIfNode = (sceneStates.currentState as IfStateNode);
									sceneStates.currentState = sceneStates.dictNodes[myIfNode.nextF];
									sceneStates.currentState.done = false;
									Debug.Log ("Went to next false");
								} else if (sceneStates.dictNodes.ContainsKey (sceneStates.currentState.next)) {
									sceneStates.currentState = sceneStates.dictNodes[sceneStates.currentState.next];
									sceneStates.currentState.done = false;
									Debug.Log ("went to next true");
								} else {
									Debug.LogError ("Missing state: " + sceneStates.currentState.next);
								}

								Debug.Log ("if was " + wasTrue + " went to " + sceneStates.currentState.index);


							} else {
								// Dialogue nodes are reset to not displayed before the scene
								// leaves them.
								if (sceneStates.currentState.getType () == "dialogue") {
									DialogStateNode d = (sceneStates.currentState as DialogStateNode);
									d.displayed = false;
									sceneStates.currentState = d;
								}

								// With no next node the current node stays, so the same check
								// repeats on each frame.
								if (sceneStates.dictNodes.ContainsKey(sceneStates.currentState.next)) {
									sceneStates.currentState = sceneStates.dictNodes[sceneStates.currentState.next];
									sceneStates.currentState.done = false;
								}
							}


						}

						// Keeps the public index in step with the node just reached.
						currentNodeIndex = sceneStates.currentState.index;
						this.db.ClearChoices ();
					} 

					else {

						// Check the current state's type and run.
						if (sceneStates.currentState.getType () == "choice" && this.choices.Count == 0) {
							ChoiceStateNode csn = (sceneStates.currentState as ChoiceStateNode);
							if (!csn.openResponseHuh) {
								dialogueCanvas.GetComponentInChildren< DialogBox>().TurnOffOpenResponse ();
								choicesHolder.SetActive(true);
								choices = csn.choices.AvailableChoices ();

								this.db.ClearDialog ();

								// The shuffled copy sets the order shown, and choiceChosen indexes
								// this same order.
								List<IndexAndContent> tempResponses = new List<IndexAndContent> (choices);
								tempResponses.Shuffle ();
								choices = new List<IndexAndContent> (tempResponses);


								List<string> tempStrings	= new List<string> ();
								List<int>	tempInts		= new List<int> ();

								this.db.ClearChoices ();
								foreach (IndexAndContent iac in choices) {
									tempStrings.Add (iac.content);
								}

								Debug.Log (tempStrings.Count);
								this.db.SetChoices (tempStrings);
							} else {
								dialogueCanvas.GetComponentInChildren<DialogBox>().TurnOnOpenResponse ();
							}
						}

						// Run the dialog state.
						if (sceneStates.currentState.getType () == "dialogue") {
							// Called on every frame while the dialogue node is not done.
							sceneStates.currentState.run (db.gameObject);
						}

						// Run the action state.
						if (sceneStates.currentState.getType () == "action") {
							ActionStateNode a = (sceneStates.currentState as ActionStateNode);
							// The action runs on the furniture object registered under the node's
							// target name.
							DetectableAndPlayable dap = actionFurniture[a.actionTarget];
							sceneStates.currentState.run (dap.gameObject);
						}

                        if (sceneStates.currentState.getType() == "end")
                        {
							// The end node runs with the object named Scene, and endingScene then
							// stops all further updates.
							sceneStates.currentState.run(GameObject.Find("Scene"));
							endingScene = true;
                        }

						if (sceneStates.currentState.getType () == "variable") {
							Debug.Log ("ran variable run function");
							sceneStates.currentState.run (GameControl.instance.variableManager.gameObject);
						}
					}
				}

				// Only do this once on the first scene Update.
				if (!sceneStates.started && SceneSaveLoad.doneLoading) {

					// Variables load before the states start; this block runs only while the
					// states are not yet started.
					variableManager.LoadVariables ();

					this.sceneStates.start ();

					// when the scene has launched, show the level name then hide the location overlay
					GameControl.instance.transition.ShowMessageAndHide (GameControl.transitionText);
				}
			}
		}
	}
		
	/// <summary>
	/// Restarts the game so that the scene is full reset.
	/// </summary>
	public void RestartGame() {
		GameControl.instance.RestartGame ();
	}

	/// <summary>
	/// Posts a message to the embedding parent page and opens the survey page.
	/// </summary>
	public void OpenSurveyLink () {
		Application.ExternalEval ("parent.postMessage(\"GoToSurvey\",\"*\");");
		Application.OpenURL ("http://surveys.example/s/playtest/");
	}

	public void OnDestroy() {
	}

}

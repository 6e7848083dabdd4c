/*
 * Runs the node-graph editor in which stickers (draggable nodes carrying a StateNode) are created,
 * dragged as a group, copied, linked and deleted, and in which the graph is written out to and
 * rebuilt from scene state. Flow links and variable links both go through connect, which resolves
 * the real input/output child objects, updates the source StateNode's next, nextF or choice index,
 * and records a Line in lines or in the variable manager's variableLines. disconnect and
 * deleteSticker reverse that bookkeeping. loadJson first creates one sticker per saved state, then
 * replays connect calls from the stored indices and equation strings. The list stickers always
 * keeps the head sticker at index 0.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start registers this component in several static slots, so other classes reach the board through
/// them; only one manager per scene is expected.
/// </summary>
public class StickerManager : MonoBehaviour
{

	/// <summary>
	/// World-space mouse position at the last left-button press; Update measures drag offsets from
	/// it.
	/// </summary>
	private Vector2 startPos;

	/// <summary>
	/// Incremented once per createSticker call; nothing shown here reads it.
	/// </summary>
	private int count;
	public GameObject dialogPrefab;
	public GameObject choicePrefab;
	public GameObject actionPrefab;
	public GameObject endPrefab;
	public GameObject ifPrefab;

	public GameObject linePref;
	public GameObject mouseLine;
	/// <summary>
	/// When false, Update neither starts nor continues a group drag.
	/// </summary>
	public bool canDrag = true;
	public SceneStates scene;

	public string sceneName;
	private bool isScriptLoaded;
	private Vector2 startPosScreen;
	public GameObject marginPref;
	public GameObject popupMarginPref;

	[HideInInspector]
	public GameObject headSticker;

	/// <summary>
	/// Stickers currently selected; they move together while dragging, are copied by the "v" key
	/// and lose their margin highlight in disableOnFocus.
	/// </summary>
	public List<GameObject> onFocusStickers;
	/// <summary>
	/// Every sticker on the board, including variable and math stickers; index 0 is the head
	/// sticker, which clearBoard and ClearAll keep.
	/// </summary>
	public List<GameObject> stickers;
	public GameObject stickerHolder;
	/// <summary>
	/// Line components of both flow and variable links; deleteSticker scans it to find the links
	/// touching a sticker.
	/// </summary>
	private List<Line> allLines;
	public Color variableLineColor;
	public VariableManager variableManager;
	public bool selectedSomething = false;
	/// <summary>
	/// Set by ListBoxOpen so that an open list box freezes sticker dragging.
	/// </summary>
	private bool listBoxOpen;

	/// <summary>
	/// Set to 5 by connect and decreased once per frame in Update; while above zero, releasing the
	/// mouse destroys a dangling mouse line instead of opening the creation popup.
	/// </summary>
	private int framesSinceConnected;

	private ObjectListSimu ols;
	/// <summary>
	/// Maps each flow line object to {source sticker or choice row, target sticker}; hasLine and
	/// getTargets read it.
	/// </summary>
	public Dictionary<GameObject, GameObject[]> lines;
	public static StickerManager instance;
	/// <summary>
	/// Output node a mouse line was dragged from; ConnectToMouseSource uses it once and then clears
	/// it.
	/// </summary>
	private GameObject mouseSourceSticker;
	/// <summary>
	/// While true, connect draws a line without writing a next index into any state.
	/// </summary>
	public bool creatingMouseLine;

	void Start ()
	{
		selectedSomething = false;
		startMoving = false;
		isScriptLoaded = false;
		sceneName = string.Empty;
		IteratorUtilities.sm = this;
		// The head state is marked done and given to the HeadSticker object found in the scene,
		// which becomes stickers[0].
		scene = new SceneStates ((MadScene) null);
		StateNode headState = new StateNode ();
		headState.done = true;
		allLines = new List<Line> ();
		SceneSaveLoad.stickerManager = this;
		stickers = new List<GameObject> ();
		this.headSticker = GameObject.Find ("HeadSticker");
		this.headSticker.GetComponent<DraggableSticker> ().state = headState;
		stickers.Add (this.headSticker);
		GameControl.instance.stickerManager = this;
		lines = new Dictionary<GameObject, GameObject[]> ();
		StickerManager.instance = this;
		headSticker = GameObject.Find ("HeadSticker");
	}

	public void ListBoxOpen ()
	{
		listBoxOpen = true;
	}

	public void ListBoxClosed ()
	{
		listBoxOpen = false;
	}

	public void StopDragging ()
	{
		canDrag = false;
	}

	public void StartDragging ()
	{
		canDrag = true;
	}

	public void ConnectToMouseSource (GameObject target)
	{
		// The output's StringNode els flag chooses the branch: an else output passes then = false,
		// so an if source gets nextF instead of next.
		connect (mouseSourceSticker.GetComponentInParent<DraggableSticker> ().gameObject, target, !mouseSourceSticker.GetComponent<StringNode> ().els);
		mouseSourceSticker = null;
	}


	bool startMoving = false;


	void Update ()
	{

		// A line still following the mouse on release either becomes the source of a new sticker
		// through the popup, or, within 5 frames of a completed connect, is thrown away.
		if (Input.GetMouseButtonUp (0) && mouseLine != null) {
			if (framesSinceConnected == 0) {
				PopupStickerManager.instance.lineExistsAfterPopup = true;
				PopupStickerManager.instance.PopupAtMouse ();
			} else {
				Destroy (mouseLine);
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			disableOnFocus ();
		}

		// Each focused sticker's position is captured at the press so every later frame places it
		// relative to that snapshot and not to the previous frame.
		if (Input.GetMouseButtonDown (0) && canDrag) {

			

			startPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			startPosScreen = Input.mousePosition;
			startMoving = true;
			foreach (GameObject j in onFocusStickers) {
				j.GetComponent<DraggableSticker> ().startPos = j.transform.position;
			}
		}
		if (startMoving && !listBoxOpen && canDrag) {
			// Offset from the press point, for example press at (2,3) and mouse now at (5,1) gives
			// move (-3,2), so a sticker that started at (10,10) is placed at (13,8); z is kept.
			Vector2 move = startPos - (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition);
			foreach (GameObject sticker in onFocusStickers) {
				Vector2 origPos = sticker.GetComponent<DraggableSticker> ().startPos;
				sticker.transform.position = new Vector3 (origPos.x - move.x, origPos.y - move.y, sticker.transform.position.z);
			}
		}
		if (Input.GetKeyDown ("v")) {
			CopyOnFocus ();
		}
		if (framesSinceConnected > 0) {
			framesSinceConnected--;
		}
	}

	/// <summary>
	/// Copies the selection four units down and rebuilds only the links whose both ends were
	/// copied, so copies never point at stickers outside the selection.
	/// </summary>
	void CopyOnFocus ()
	{
		List<GameObject> newStickers = new List<GameObject> ();
		Dictionary <int, GameObject> indexToSticker = new Dictionary<int, GameObject> ();
		foreach (GameObject stick in onFocusStickers) {
			int oldIndex = 0;
			DraggableSticker draggable = stick.GetComponent<DraggableSticker> ();
			if (draggable != null) {
				oldIndex = draggable.state.index;
				// The copy gets a fresh index; the original's state is round-tripped through a
				// dictionary so the copy owns a separate state object.
				int newIndex = StateFactory.ReturnAndIncrementIndex ();

				GameObject newSticker = createStickerGO (nodeFromDict (SceneStates.DictFromNode (draggable.state)));
				newSticker.GetComponent<DraggableSticker> ().state.index = newIndex;
				newSticker.transform.position = stick.transform.position + new Vector3 (0, -4f, 0); 
				newStickers.Add (newSticker);
				// Keyed by the original's index so the second pass can find the copy of any link
				// target; a duplicate old index in the selection would make Add throw.
				indexToSticker.Add (oldIndex, newSticker);
				// Puts the original's index back in place, so only the copy carries the new index.
				draggable.state.index = oldIndex;
			}
		}
		foreach (GameObject newS in newStickers) {
			DraggableSticker newDraggable = newS.GetComponent<DraggableSticker> ();
			if (newDraggable != null) {
				ChoiceStateNode choiceState = newDraggable.state as ChoiceStateNode;
				if (choiceState != null) {
					// Choice rows are UI children and are rebuilt here from the copied choice list
					// before any of them can be linked.
					foreach (IndexAndContent indexAndContent in choiceState.choices) {
						newS.GetComponent<ChoiceSticker> ().AddChoice (true, indexAndContent.content, indexAndContent.once);
					}
					int j = 0;
					foreach (IndexAndContent indexAndContent in choiceState.choices) {
						
						newS.GetComponent<ChoiceSticker> ().choiceIndex = j;
						// choiceIndex tells connect which row output to use; connect then
						// overwrites the old index with the copied target's index, and a target
						// outside the selection is cleared to -1.
						if (indexToSticker.ContainsKey (indexAndContent.index)) {
							Debug.Log (j);
							connect (newS, indexToSticker [indexAndContent.index]);
						} else {
							indexAndContent.index = -1;
						}
						j++;
					}
					continue;

				}

				// Next still holds the original's target index, e.g. a copied A whose next is 4
				// links to the copy of sticker 4 if it was selected; otherwise the copy stays
				// unlinked. An if copy's else branch is always cleared and not relinked.
				int next = newDraggable.state.next;
				newDraggable.state.next = -1;
				IfStateNode ifCopy = newDraggable.state as IfStateNode;
				if (ifCopy != null) {
					ifCopy.nextF = -1;
				}
				if (indexToSticker.ContainsKey (next)) {
					connect (newS, indexToSticker [next]);
				}
					
			}
		}
		disableOnFocus ();
		onFocusStickers.Clear ();

	}

	public void setName (string n)
	{
		sceneName = n;
	}

	/// <summary>
	/// Compares the screen x of the mouse with the panel's width, so a point over the left panel
	/// counts as on it.
	/// </summary>
	public bool isOnLeftPanel ()
	{
		return Input.mousePosition.x <= ScriptorControl.instance.panel.rectTransform.sizeDelta.x;
	}

	/// <summary>
	/// Removes the highlight children (Margin on the sticker, PopupMargin under StickerUI), clears
	/// the selection and tells the panel to show the board with no sticker.
	/// </summary>
	public void disableOnFocus ()
	{
		if (onFocusStickers.IsNullOrEmpty ()) {
			return;
		}



		foreach (GameObject onFocus in onFocusStickers) {


			Transform margin = onFocus.transform.Find ("Margin");
			if (margin != null) {
				onFocus.GetComponent<DraggableSticker> ().showMargin = false;
				GameObject.Destroy (margin.gameObject);

			}
			Transform ui = onFocus.transform.Find ("StickerUI");
			Transform popupMargin = null;
			if (ui != null) {
				popupMargin = ui.transform.Find ("PopupMargin");
			}
			if (popupMargin != null) {
				ui.GetComponent<StickerPopupUI> ().showMargin = false;
				GameObject.Destroy (popupMargin.gameObject);
			}


		}
		onFocusStickers.Clear ();
		ScriptorControl.instance.panel.switchToBoard (null);
	}

	/// <summary>
	/// Builds a sticker from a prefab with a new state from StateFactory and adds it to stickers;
	/// one dropped over the left panel is deleted at once.
	/// </summary>
	public void createSticker (Vector3 topPos, GameObject prefab, bool connectOnCreation = false)
	{

		GameObject newSticker = Instantiate (prefab);
		StateNode state = StateFactory.createStateWithPrefab (prefab, this);
		count++;

		newSticker.GetComponent<DraggableSticker> ().state = state;
		newSticker.GetComponent<DraggableSticker> ().setPanelContent ();
		Transform temp = newSticker.transform;

		temp.position = topPos;
		temp.parent = ScriptorControl.instance.stickerParent.transform;
		stickers.Add (newSticker);
		if (isOnLeftPanel ()) {
			deleteSticker (newSticker);
		}
		// Used when the sticker is made from the popup at the end of a mouse line: the pending
		// line is turned into a real link and the temporary line is removed.
		if (connectOnCreation) {
			ConnectToMouseSource (newSticker);
			Destroy (mouseLine);
			PopupStickerManager.instance.FinishedPopup ();
		}
	}


	/// <summary>
	/// Links two objects either as flow (next, else or choice branch) or, with variable set, as a
	/// value link between VariableNodes; with a null target it creates a line that follows the
	/// mouse.
	/// </summary>
	public void connect (GameObject sourceSticker, GameObject targetSticker, bool then = true, bool variable = false)
	{
		framesSinceConnected = 5;
		int choiceIndex = -1;
		if (sourceSticker == targetSticker)
			return;
		// hasLine is called without the variable flag here, so only flow lines in lines are
		// checked for duplicates.
		if (hasLine (sourceSticker, targetSticker)) {
			return;
		}
		GameObject actualSource = sourceSticker;
		GameObject actualTarget = targetSticker;
		if (targetSticker != null) {
			framesSinceConnected = 5;
			if (!variable) {
				// Flow links attach to the InputNode child of the target and, for the source, to
				// OutputNode, a choice row output, the open-response output, a StringNode, or
				// OutputNodeThen/OutputNodeElse, tried in that order.
				if (targetSticker.transform.Find ("InputNode") != null)
					actualTarget = targetSticker.transform.Find ("InputNode").gameObject;
				if (sourceSticker.transform.Find ("OutputNode") != null) {
					actualSource = sourceSticker.transform.Find ("OutputNode").gameObject;
				} else {
					ChoiceSticker cs = actualSource.GetComponentInParent<ChoiceSticker> ();
					Debug.Log (actualSource);
					if (cs != null) {
						ChoiceStateNode c = actualSource.GetComponentInParent<DraggableSticker> ().state as ChoiceStateNode;
						if (c.openResponseHuh)
							actualSource = cs.openResponseOutput.gameObject;
						else {
							// The row used is whatever choiceIndex the ChoiceSticker holds, so
							// callers set it before calling; it is remembered so the state update
							// targets the same row.
							actualSource = cs.choicesOutputNodes [cs.choiceIndex].gameObject;	
							Debug.Log (cs.choiceIndex);
							choiceIndex = cs.choiceIndex;
						}
					} 
					else if (sourceSticker.GetComponentInChildren<StringNode> () != null && then)
						actualSource = sourceSticker.GetComponentInChildren<StringNode> ().gameObject;
					else if (then)
						actualSource = sourceSticker.transform.Find ("OutputNodeThen").gameObject;
					else
						actualSource = sourceSticker.transform.Find ("OutputNodeElse").gameObject;
				}
			} else {
				// For variable links the line still uses the clicked nodes, but sourceSticker and
				// targetSticker are walked up to their sticker roots for the state edits below.
				while (sourceSticker.GetComponent<DraggableSticker> () == null) {
					sourceSticker = sourceSticker.transform.parent.gameObject;
				}
				while (targetSticker.GetComponent<DraggableSticker> () == null) {
					targetSticker = targetSticker.transform.parent.gameObject;
				}
			}
		}
		if (!variable) {
			DraggableSticker sourceDraggable = sourceSticker.transform.GetComponentInClosestParent<DraggableSticker> ();
			// With a null target this block reaches into targetSticker, so a mouse-line drag must
			// arrive with creatingMouseLine set; the mouse-line branch further down clears it
			// again.
			if (sourceDraggable != null && !creatingMouseLine) {
				StateNode sourceState = sourceDraggable.state;
				StateNode targetState = targetSticker.transform.GetComponentInClosestParent<DraggableSticker> ().state;


				if (sourceState != null && targetState != null) {
					
					// Choice links store the target index in the chosen row, if links in next or
					// nextF by the then flag, and all other types in next.
					if (choiceIndex >= 0) {
						ChoiceStateNode choiceState = sourceState as ChoiceStateNode;
						if (choiceState != null) {
							choiceState.choices [choiceIndex].index = targetState.index;
						}

					} else if (sourceState.getType () == "if") {
						IfStateNode ifStateNode = sourceState as IfStateNode;
						if (then) {
							ifStateNode.next = targetState.index;
						} else {
							ifStateNode.nextF = targetState.index;
						}
						sourceSticker.GetComponentInParent<DraggableSticker> ().state = ifStateNode;
					} else {
						sourceState.next = targetState.index;
						sourceSticker.transform.GetComponentInClosestParent<DraggableSticker> ().state = sourceState;
					}
				}
			}
		}
		GameObject temp = Instantiate (linePref);
		if (!variable)
			temp.transform.parent = ScriptorControl.instance.lineParent.transform;
		else
			temp.transform.parent = ScriptorControl.instance.variableManager.variableLinesHolder;
		temp.GetComponent<Line> ().source = actualSource;
		temp.GetComponent<Line> ().target = actualTarget;

		temp.GetComponent<Line> ().variable = variable;
		if (actualSource != null && !variable) {
			// An output other than a choice row holds one link: a completed line already on it is
			// disconnected before the new one is recorded.
			if (actualSource.GetComponent<StringNode> ().connectedLine != null && choiceIndex == -1 && actualSource.GetComponent<StringNode> ().connectedLine.target != null)
				actualSource.GetComponent<StringNode> ().connectedLine.disconnect ();
			
			actualSource.GetComponent<StringNode> ().connectedLine = temp.GetComponent<Line> ();
		}

		if (actualTarget != null) {
			// Both endpoint images turn black once a link reaches a real target.
			var source = actualSource.GetComponent<Image> ();
			if (source != null) {
				actualSource.GetComponent<Image> ().color = Color.black;
			}
			var target = actualTarget.GetComponent<Image> ();
			if (target != null) {
				actualTarget.GetComponent<Image> ().color = Color.black;
			}
		}
		if (variable) {
			temp.GetComponent<Line> ().lineColor = variableLineColor;
		}
		// No target means the line follows the mouse; for flow the source output is remembered for
		// ConnectToMouseSource.
		if (actualTarget == null) {
			if (!variable) {
				mouseLine = temp;
				mouseSourceSticker = actualSource;
				creatingMouseLine = false;
			} else {
				variableManager.mouseLine = temp;
			}
		} else {


			Destroy (variableManager.mouseLine);


			if (!variable) {
				GameObject[] array = new GameObject[2];

				array [0] = sourceSticker;
				if (choiceIndex >= 0) {
					// For choice links the stored source is the row object holding the output
					// node, not the whole sticker.
					array [0] = actualSource.transform.parent.gameObject;
				}


				array [1] = targetSticker;
				lines.Add (temp, array);
				allLines.Add (temp.GetComponent<Line> ());
			} else {
				VariableNode setNode = actualSource.GetComponent<VariableNode> ();
				VariableNode getNode = actualTarget.GetComponent<VariableNode> ();
				InputField setInput = null;
				if (getNode.inputField != null)
					setInput = getNode.inputField.GetComponent<InputField> ();
				if (setNode != null && getNode != null) {
					var dict = ScriptorControl.instance.variableManager.variableLines;
					// Two nodes of the same direction, or two nodes of the same variable, cannot
					// be linked and the new line is destroyed.
					if (setNode.@get == getNode.@get) {
						Debug.Log (" both same, cannot connect " + setNode.gameObject.name + " source " + getNode.gameObject.name + " target");
						Destroy (temp);
					} else if (setNode.variable == getNode.variable) {
						Debug.Log ("Cannot connect, same variable");
						Destroy (temp);
					} else {
						GameObject set;
						GameObject get;
						VariableNode setN;
						VariableNode getN;
						// Whichever sticker's node has get = false receives the value (set) and
						// the one whose node has get = true provides it (get); setN is the
						// providing node and getN the receiving node, and the stored pair and line
						// run from setN to getN.
						if (setNode.@get) {
							setN = setNode;
							getN = getNode;
							set = targetSticker;
							get = sourceSticker;
						} else {
							setN = getNode;
							getN = setNode;
							set = sourceSticker;
							get = targetSticker;
						}
						GameObject toDelete = null;

						// A receiving node takes one incoming variable link; an existing one
						// ending at getN is disconnected first.
						foreach (GameObject line in dict.Keys) {
							if (getN == dict [line] [1]) {
								toDelete = line;
							}
						}
						if (toDelete != null) {
							toDelete.GetComponent<Line> ().disconnect ();
						}


						// The receiver is a variable, a math or an if sticker; a variable receiver
						// is marked as fed from another variable and no longer a getter.
						VariableStateNode setNodeVar = set.GetComponent<DraggableSticker> ().state as VariableStateNode;
						MathStateNode setNodeMath = null;
						IfStateNode setNodeIf = null;
						if (setNodeVar != null) {
							setNodeVar.fromVariable = true;
							setNodeVar.get = false;
						} else {
							setNodeMath = set.GetComponent<DraggableSticker> ().state as MathStateNode;
							if (setNodeMath == null)
								setNodeIf = set.GetComponent<DraggableSticker> ().state as IfStateNode;
						}
						VariableStateNode getNodeVar = get.GetComponent<DraggableSticker> ().state as VariableStateNode;
						MathStateNode getNodeMath = null;
						if (getNodeVar != null) {
							getNodeVar.get = true;
						} else {
							getNodeMath = get.GetComponent<DraggableSticker> ().state as MathStateNode;
						}


						variableManager.connectedToSet = true;
						string equation = string.Empty;
						// The provider's Equation string is what gets written into the receiver,
						// so links are stored as text and later matched by text in loadJson.
						if (getNodeMath == null) {
							equation = getNodeVar.Equation ();
						} else {
							equation = getNodeMath.Equation ();
						}


						// The equation goes into the variable's value, the if's left or right
						// side, the math's left or right side (by then), or, for other stickers,
						// the input field behind the receiving node.
						if (setNodeMath == null) {
							if (setNodeIf == null) {
								if (setNodeVar != null) {
									setNodeVar.newValue = equation;
									set.GetComponentInChildren<InputField> ().text = equation;
									set.GetComponent<DraggableSticker> ().state = setNodeVar;
									set.GetComponent<VisualVariable> ().ValueChanged (equation);
								} else if (setInput != null) {
									setInput.text = equation;
									Debug.Log (equation);
								}
							} else {
								if (then)
									setNodeIf.left = equation;
								else
									setNodeIf.right = equation;
							}
						} else {
							if (then)
								setNodeMath.leftSide = equation;
							else
								setNodeMath.rightSide = equation;
							set.GetComponent<DraggableSticker> ().state = setNodeMath;
							// A math sticker whose own output is linked refreshes that link so its
							// changed equation reaches the next receiver.
							if (set.GetComponent<MathFunction> ().get.HasConnection ())
								set.GetComponent<MathFunction> ().get.RefreshConnection ();
						}


						VariableNode[] array = new VariableNode[2];

						array [0] = setN;
						array [1] = getN;

						setN.Connect (getN);
						getN.Connect (setN);
						// The typed input is hidden because its value now comes through the link.
						if (setInput != null)
							setInput.gameObject.SetActive (false);

						temp.GetComponent<Line> ().source = setN.gameObject;
						temp.GetComponent<Line> ().target = getN.gameObject;
						dict.Add (temp, array);
						allLines.Add (temp.GetComponent<Line> ());
						temp.transform.parent = ScriptorControl.instance.variableManager.variableLinesHolder;
						if (setNodeIf == null && setNodeVar != null) {
							set.GetComponent<VisualVariable> ().beingSet = true;
							get.GetComponent<VisualVariable> ().beingSet = false;
						}
						ScriptorControl.instance.variableManager.variableLines = dict;
					}
				}
			}
		}
	}

	//get stickerstate from gameobject
	public StateNode getStickerState (GameObject s)
	{
		return s.GetComponent<DraggableSticker> ().state;
	}


	/// <summary>
	/// Undoes connect: clears the matching next, nextF or choice index, or for variable links
	/// restores the receiver's own value, then forgets and destroys the line.
	/// </summary>
	public void disconnect (GameObject sourceSticker, GameObject targetSticker, bool variable = false, GameObject targetLine = null)
	{
		if (!variable) {
			if (targetLine == null) {
				// Without an explicit line, the one stored on the source's StringNode child is
				// taken.
				targetLine = sourceSticker.GetComponentInChildren<StringNode> ().connectedLine.gameObject;
			}
			DraggableSticker sourceDraggable = sourceSticker.GetComponent<DraggableSticker> ();
			if (sourceDraggable == null) {
				sourceDraggable = sourceSticker.GetComponentInParent<DraggableSticker> ();
			}
			StateNode sourceState = sourceDraggable.state;
			StateNode targetState = targetSticker.transform.GetComponentInClosestParent<DraggableSticker> ().state;

			ChoiceStateNode cNode = sourceState as ChoiceStateNode;
			if (cNode != null) {
				int index = -1;
				int i = 0;
				// Clears the choice row that points at the target; with several rows on the same
				// target, only the last one is cleared.
				foreach (IndexAndContent indexAndContent in cNode.choices) {
					if (indexAndContent.index == targetState.index)
						index = i;
					i++;
				}
				if (index >= 0) {
					cNode.choices [index].index = -1;
				}
			}
			IfStateNode ifNode = sourceState as IfStateNode;
			// nextF is cleared only when the line starts at an else output; otherwise a matching
			// next is cleared.
			if (ifNode != null && ifNode.nextF == targetState.index && targetLine.GetComponent<Line> ().source.GetComponent<StringNode> ().els) {
				ifNode.nextF = -1;
			} else if (sourceState.next == targetState.index) {
				sourceState.next = -1;
			}


			if (targetLine != null) {
				if (lines.ContainsKey (targetLine)) {
					lines.Remove (targetLine);
				}
				Line li = targetLine.GetComponent<Line> ();
				allLines.Remove (li);
				if (li != null) {
					// Endpoint SpriteRenderers, where present, are reset to white.
					var r = li.target.GetComponent<SpriteRenderer> ();
					if (r != null) {
						li.target.GetComponent<SpriteRenderer> ().color = Color.white;
					}
					var s = li.source.GetComponent<SpriteRenderer> ();
					if (s != null) {
						li.source.GetComponent<SpriteRenderer> ().color = Color.white;
					}
				}
				Destroy (targetLine);
			}
		} else {
			VariableNode varOne = null;
			VariableNode varTwo = null;
			// Variable lines are found by exact endpoints, so sourceSticker must be the providing
			// node's object and targetSticker the receiving node's object.
			foreach (var line in variableManager.variableLines) {
				if (line.Value [0].gameObject == sourceSticker && line.Value [1].gameObject == targetSticker) {
					targetLine = line.Key;
					varOne = line.Value [0];
					varTwo = line.Value [1];
					break;
				}
			}
			if (targetLine != null) {
				if (varTwo.variable != null) {

					VariableStateNode vst = varTwo.variable.transform.GetComponent<DraggableSticker> ().state as VariableStateNode;
					// A math receiver falls back to "0" on the unlinked side and shows its typed
					// field again; a variable receiver takes back its own value and becomes a
					// getter.
					if (vst == null) {
						//is math
						MathStateNode mst = varTwo.variable.GetComponent<DraggableSticker> ().state as MathStateNode;
						if (varTwo.then) {
							mst.leftSide = "0";

							varTwo.variable.GetComponent<MathFunction> ().field1.gameObject.SetActive (true);
						} else {
							mst.rightSide = "0";
							varTwo.variable.GetComponent<MathFunction> ().field2.gameObject.SetActive (true);
						}

					} else {
						vst.newValue = varTwo.variable.value;
						vst.get = true;



						varTwo.variable.ValueChanged (varTwo.variable.value);
					}	
				}

				if (variableManager.variableLines.ContainsKey (targetLine)) {
					variableManager.variableLines.Remove (targetLine);
				}
				varOne.RemoveConnection ();
				varTwo.RemoveConnection ();

				Destroy (targetLine);
			}
		}
	}


	/// <summary>
	/// Lines touching the sticker are gathered first and disconnected afterwards, so the scan over
	/// allLines finishes before any line is removed.
	/// </summary>
	public void deleteSticker (GameObject sticker)
	{
		List<Line> toDelete = new List<Line> ();

		foreach (Line l in allLines) {
			if (l != null) {
				
				// A line belongs to a sticker when its source or target end has that sticker as
				// nearest DraggableSticker parent.
				GameObject tr = l.target.transform.GetComponentInClosestParent <DraggableSticker> ().gameObject;
				GameObject sr = l.source.transform.GetComponentInClosestParent <DraggableSticker> ().gameObject;
				Debug.Log (tr + " " + sticker + " " + sr);
				if (tr == sticker || sr == sticker) {
					toDelete.Add (l);
					Debug.Log ("found");
				}
			}
		}
		foreach (Line l in toDelete) {
			l.disconnect ();
		}
		stickers.Remove (sticker);
		GameObject.Destroy (sticker);

	}

	/// <summary>
	/// Deletes stickers[1] repeatedly, count - 1 times, so every sticker but the head goes; with 4
	/// stickers the object at index 1 is deleted three times. A board holding only the head is left
	/// alone.
	/// </summary>
	public void clearBoard ()
	{
		if (stickers == null)
			return;
		if (stickers.Count == 1)
			return;
		int count = stickers.Count;
		for (int i = 1; i < count; i++) {

			deleteSticker (stickers [1]);
		}
		SceneSaveLoad.instance.sceneStuff.Clear ();
		ClearAll ();
	}

	/// <summary>
	/// Rebuilds scene.dictNodes keyed by state index, so two stickers sharing an index make Add
	/// throw; end stickers copy their UI into their state first.
	/// </summary>
	public void generateStates ()
	{
		scene.dictNodes = new Dictionary<int, StateNode> ();
		SceneSaveLoad.instance.currentScriptorSaveName = sceneName;
		foreach (GameObject sticker in stickers) {
			if (sticker.GetComponent<EndSticker> () != null) {
				sticker.GetComponent<EndSticker> ().uploadToStateNode ();
			}

			StateNode state = sticker.GetComponent<DraggableSticker> ().state;
			scene.dictNodes.Add (state.index, state);
		}
		// JSON is written only when a variable manager and a loaded scene exist; otherwise only
		// dictNodes is rebuilt.
		if (variableManager != null && scene != null && scene.scene != null) {
			scene.scene.SetVariables (variableManager.variables);

			scene.customVariables = new CustomVariables (variableManager.variables);
			scene.makeJson (sceneName);
		}

	}

	/// <summary>
	/// Fills scene.stateList in the order of stickers, head sticker first.
	/// </summary>
	public void updateStates ()
	{
		scene.stateList = new List<StateNode> ();
		foreach (GameObject sticker in stickers) {
			StateNode state = sticker.GetComponent<DraggableSticker> ().state;
			scene.stateList.Add (state);
		}
	}

	//get stickerstate from a dictionary of the state
	public static StateNode nodeFromDict (Dictionary<string, string> node)
	{
		// Builds the StateNode subclass named by the "type" entry ("dialogue", "if", "choice",
		// "action", "end", "variable" or "Math"); any other value returns null.
		string type = node ["type"];
		if (type == "dialogue") {
			DialogStateNode stateNode = new DialogStateNode ();
			stateNode.fromDict (node);

			// Keeps StateFactory.index above every loaded index so new stickers do not reuse one:
			// a loaded index 7 with the factory at 5 moves it to 8.
			if (StateFactory.index <= stateNode.index) {
				StateFactory.index = stateNode.index + 1;
			}
			return stateNode; 
		} else if (type == "if") {
			IfStateNode stateNode = new IfStateNode ();
			stateNode.fromDict (node);
			if (StateFactory.index <= stateNode.index) {
				StateFactory.index = stateNode.index + 1;
			}
			return stateNode;
		} else if (type == "choice") {
			ChoiceStateNode sn = new ChoiceStateNode ();
			sn.fromDict (node);
			if (StateFactory.index <= sn.index) {
				StateFactory.index = sn.index + 1;
			}
			return sn;
		} else if (type == "action") {
			ActionStateNode astate = new ActionStateNode ();
			astate.fromDict (node);
			if (StateFactory.index <= astate.index) {
				StateFactory.index = astate.index + 1;
			}
			return astate;
		} else if (type == "end") {



			EndStateNode en = new EndStateNode ();
			Debug.Log ("set from node");
			en.fromDict (node);
			if (StateFactory.index <= en.index) {
				StateFactory.index = en.index + 1;
			}
			return en;
		} else if (type == "variable") {
			VariableStateNode vn = new VariableStateNode ();
			vn.fromDict (node);
			if (StateFactory.index <= vn.index) {
				StateFactory.index = vn.index + 1;
			}
			return vn;
		} else if (type == "Math") {
			MathStateNode mn = new MathStateNode ();
			mn.fromDict (node);
			if (StateFactory.index <= mn.index) {
				StateFactory.index = mn.index + 1;
			}
			return mn;
		}
		return null;
	}

	/// <summary>
	/// Destroys every non-head sticker and every flow and variable line object, then resets the
	/// collections so only the head sticker remains.
	/// </summary>
	private void ClearAll ()
	{

		foreach (GameObject sticker in stickers) {
			if (sticker != headSticker) {
				GameObject.Destroy (sticker);
			}
		}
		stickers = new List<GameObject> ();
		stickers.Add (headSticker);


		foreach (GameObject g in lines.Keys) {
			Destroy (g);
		}
		lines = new Dictionary<GameObject, GameObject[]> ();
		foreach (GameObject line in ScriptorControl.instance.variableManager.variableLines.Keys) {
			Destroy (line);
		}
		ScriptorControl.instance.variableManager.variableLines = new Dictionary<GameObject, VariableNode[]> ();

	}

	/// <summary>
	/// Linear search returning the first sticker whose state has that index, or null.
	/// </summary>
	private GameObject GetStickerFromIndex (int index)
	{
		for (var i = 0; i < stickers.Count; i++) {
			GameObject sticker = stickers [i];
			if (index == getStickerState (sticker).index) {
				return sticker;
			}
		}
		return null;
	}

	/// <summary>
	/// Rebuilds the board from IteratorUtilities.states in three passes: create stickers, restore
	/// flow links from stored indices, then restore variable links by matching equation text.
	/// </summary>
	public void loadJson ()
	{			
		scene = IteratorUtilities.states;
		bool first = true;
		variableManager.LoadVariables ();

		List<DraggableSticker> ifs = new List<DraggableSticker> ();
		List<DraggableSticker> actions = new List<DraggableSticker> ();
		//create the stickers, the first state goes to the head sticker
		foreach (StateNode sn in scene.dictNodes.Values) {
			// The first state enumerated is assigned to the head sticker as an ActionStateNode
			// rather than getting a new sticker.
			if (!first) {
				if (sn != null) {

					createStickerGO (sn);
				}
			}
			else {
				ActionStateNode an = sn as ActionStateNode;
				stickers [0].GetComponent<DraggableSticker> ().state = an;
			}

			first = false;
			StateFactory.index = Mathf.Max (sn.index, StateFactory.index);
		}
		// Ends one past the highest loaded index, so the next new state gets an unused index.
		StateFactory.index++;
		//link stickers together

		for (int i = 0; i < stickers.Count; i++) {
			GameObject gameObj = stickers [i];

			if (getStickerState (gameObj).type == "if") {
				IfStateNode ifNode = (IfStateNode)getStickerState (gameObj);
				ifs.Add (gameObj.GetComponent<DraggableSticker> ());
				// The else branch is linked with then = false; a nextF of 0 or less is not linked.
				if (ifNode.nextF > 0) {
					int targetIndex = ifNode.nextF;
					for (int j = 0; j < stickers.Count; j++) {
						GameObject sticker = stickers [j];
						int nextIndex = getStickerState (sticker).index;
						if (targetIndex == nextIndex) {
							connect (gameObj, sticker, false);
						}
					}
				}
				// Every index in choicesFalse is also linked to the else output.
				List<int> choiceIndices = ifNode.choicesFalse;
				for (int j = 0; j < stickers.Count; j++) {
					GameObject sticker = stickers [j];
					int nextIndex = getStickerState (sticker).index;
					if (choiceIndices.Contains (nextIndex)) {
						connect (gameObj, sticker, false);
					}
				}
				ifs.Add (gameObj.GetComponent<DraggableSticker> ());
			}
			if (getStickerState (gameObj).type == "choice") {
				ChoiceStateNode choiceNode = getStickerState (gameObj) as ChoiceStateNode;
				int j = 0;
				if (choiceNode.openResponseHuh) {
					gameObj.GetComponent<ChoiceSticker> ().SwitchToOpenResponse ();
					GameObject sticker = GetStickerFromIndex (choiceNode.next);
					if (sticker != null)
						connect (gameObj, sticker);
				} else {
					// Rows are rebuilt in saved order and choiceIndex is set before each connect
					// so each row's link leaves from its own output.
					foreach (IndexAndContent choiceIndex in choiceNode.choices) {
						GameObject sticker = GetStickerFromIndex (choiceIndex.index);
						Debug.Log (choiceIndex.once);
						gameObj.GetComponent<ChoiceSticker> ().AddChoice (true, choiceIndex.content, choiceIndex.once);
						if (sticker != null) {
							gameObj.GetComponent<ChoiceSticker> ().choiceIndex = j;
							Debug.Log (j + " is the choice index");
							connect (gameObj, sticker);	
						}
						j++;
					}
				}
			} 
			if (getStickerState (gameObj).type == "action") {
				actions.Add (gameObj.GetComponent<DraggableSticker> ());
			}
			int nextIndex2 = gameObj.GetComponent<DraggableSticker> ().state.next;
			// The generic next link covers every type except choice, which already handled its own
			// rows; for an if it is the then branch.
			if (nextIndex2 >= 0 && getStickerState (gameObj).type != "choice" && GetStickerFromIndex (nextIndex2) != null) {
				connect (gameObj, GetStickerFromIndex (nextIndex2));
			}

		}
		//VISUAL VARIABLE connecting
		for (int i = 0; i < variableManager.variableHolder.childCount; i++) {
			Transform t = variableManager.variableHolder.GetChild (i);
			DraggableSticker draggable = t.GetComponent<DraggableSticker> ();
			if (draggable != null) {
				VariableStateNode vstate = draggable.state as VariableStateNode;
				if (vstate != null) {
					//is VariableStateNode
					VariableNode setNode = null;
					VariableNode getNode = null;
					// A variable sticker's providing node is its first child VariableNode with get
					// set.
					var children = draggable.GetComponentsInChildren<VariableNode> ();
					foreach (var child in children) {
						if (child.get) {
							getNode = child;
							break;
						}
					}
					setNode = t.transform.GetComponent<VisualVariable> ().setNode;
					// A variable fed from another sticker finds its provider as another sticker in
					// the holder whose Equation equals the stored value; if several match, the
					// last one wins.
					if (!vstate.get && vstate.fromVariable) {
						string val = vstate.newValue;
						for (int j = 0; j < variableManager.variableHolder.childCount; j++) {
							if (j != i) {
								Transform t2 = variableManager.variableHolder.GetChild (j);
								DraggableSticker d2 = t2.GetComponent<DraggableSticker> ();
								if (d2 != null) {
									MathStateNode mstate = d2.state as MathStateNode;
									if (mstate != null) {
										if (val == mstate.Equation ()) {
											Debug.Log (val + "  =? " + mstate.Equation ());
											MathFunction math = t2.GetComponent<MathFunction> ();
											getNode = math.get;
										}
									} else 
									{
										VariableStateNode vstate2 = d2.state as VariableStateNode;
										if (vstate2 != null && val == vstate2.Equation ()) {
											VisualVariable v = t2.GetComponent<VisualVariable> ();
											getNode = v.getNode;
										}
									}
								}
							}
						}
						// If sides holding this variable's equation text are linked to its output,
						// left with then = true and right with then = false.
						foreach (DraggableSticker dif in ifs) {
							IfStateNode ifState = dif.state as IfStateNode;
							if (ifState.left == vstate.Equation ()) {

								connect (t.transform.GetComponent<VisualVariable> ().getNode.gameObject, dif.GetComponent<IfContentInput> ().leftInput.gameObject, true, true);
							} if (ifState.right == vstate.Equation ()) {

								connect (t.transform.GetComponent<VisualVariable> ().getNode.gameObject, dif.GetComponent<IfContentInput> ().rightInput.gameObject, false, true);
							}
						}
					}
					foreach (DraggableSticker dAction in actions) {
						ActionStateNode actionState = dAction.state as ActionStateNode;
						int index = 0;
						bool found = false;
						// An action parameter equal to this variable's equation marks the
						// VariableNode bound to that parameter's input field as the receiving end.
						foreach (string s in actionState.pList) {
							if (s == vstate.Equation ()) {
								found = true;
								break;
							}
							index++;
						}
						if (found) {
							InputField input = dAction.GetComponent<ActionContentInput> ().parameterInput [index];
							var setNodes = dAction.GetComponentsInChildren<VariableNode> ();
							foreach (var setNode2 in setNodes) {
								if (setNode2.inputField.GetComponent<InputField> ().GetInstanceID () == input.GetInstanceID ()) {
									Debug.Log ("found inputfield");
									setNode = setNode2;
									break;
								}
							}
						}
					}
					// Links whichever provider and receiver the searches above found; nothing is
					// linked if either is missing.
					if (getNode != null && setNode != null) {
						Debug.Log ("trying to connect " + getNode.transform.parent.name + " and " + setNode.transform.parent.name);
						connect (getNode.gameObject, setNode.gameObject, true, true);	
					}

					if (vstate.get) {
						foreach (DraggableSticker dif in ifs) {
							IfStateNode ifState = dif.state as IfStateNode;
							if (ifState.left == vstate.Equation ()) {
								connect (t.transform.GetComponent<VisualVariable> ().getNode.gameObject, dif.GetComponent<IfContentInput> ().leftInput.gameObject, true, true);
							} if (ifState.right == vstate.Equation ()) {
								connect (t.transform.GetComponent<VisualVariable> ().getNode.gameObject, dif.GetComponent<IfContentInput> ().rightInput.gameObject, false, true);
							}
						}
					}
				} else {
					//is mathstatenode
					MathStateNode mstate = draggable.state as MathStateNode;
					if (mstate != null) {
						VariableNode setNode1 = null;
						VariableNode setNode2 = null;
						VariableNode getNode = null;
						MathFunction func = draggable.GetComponent<MathFunction> ();
						setNode1 = func.set1;
						setNode2 = func.set2;

						for (int j = 0; j < variableManager.variableHolder.childCount; j++) {
							if (j != i) {
								Transform t2 = variableManager.variableHolder.GetChild (j);
								DraggableSticker d2 = t2.GetComponent<DraggableSticker> ();
								if (d2 != null) {
									VariableStateNode vstate2 = d2.state as VariableStateNode;
									if (vstate2 != null) {
										// Each math input side is linked from any other variable
										// or math sticker whose Equation text equals that side,
										// left to set1 and right to set2.
										if (vstate2.Equation () == mstate.leftSide) {

											VisualVariable v = d2.GetComponent<VisualVariable> ();
											connect (v.getNode.gameObject, setNode1.gameObject, true, true);
										}
										if (vstate2.Equation () == mstate.rightSide) {
											VisualVariable v = d2.GetComponent<VisualVariable> ();
											connect (v.getNode.gameObject, setNode2.gameObject, false, true);
										}
									} else {
										MathStateNode mstate2 = d2.state as MathStateNode;
										if (mstate2 != null) {
											if (mstate.leftSide == mstate2.Equation ()) {

												MathFunction func2 = d2.GetComponent<MathFunction> ();
												connect (func2.get.gameObject, setNode1.gameObject, true, true);
											}
											if (mstate.rightSide == mstate2.Equation ()) {

												MathFunction func2 = d2.GetComponent<MathFunction> ();
												connect (func2.get.gameObject, setNode2.gameObject, false, true);
											}
										}
									}
								}
							}
						} 

						foreach (DraggableSticker d2 in ifs) {
							IfStateNode ifState = d2.state as IfStateNode;
							if (ifState.left == mstate.Equation ()) {

								connect (t.transform.GetComponent<VisualVariable> ().getNode.gameObject, d2.GetComponent<IfContentInput> ().leftInput.gameObject, true, true);
							} if (ifState.right == mstate.Equation ()) {

								connect (t.transform.GetComponent<VisualVariable> ().getNode.gameObject, d2.GetComponent<IfContentInput> ().rightInput.gameObject, false, true);
							}
						}
						// Action parameters equal to this math sticker's equation get its output
						// linked to the VariableNode behind that parameter input.
						foreach (DraggableSticker actionSticker in actions) {
							ActionStateNode actionState = actionSticker.state as ActionStateNode;
							int index = 0;
							bool found = false;
							foreach (string s in actionState.pList) {
								if (s == mstate.Equation ()) {
									found = true;
									break;
								}
								index++;
							}
							if (found) {
								InputField input = actionSticker.GetComponent<ActionContentInput> ().parameterInput [index];
								var setNodes = actionSticker.GetComponentsInChildren<VariableNode> ();
								foreach (var setNode in setNodes) {
									if (setNode.inputField.GetComponent<InputField> ().GetInstanceID () == input.GetInstanceID ()) {
										Debug.Log ("found inputfield");
										connect (func.get.gameObject, setNode.gameObject, true, true);
										break;
									}
								}
							}
						}
					}
				}
			}
		}

	}

	//has a line with these two exact stickers?
	public bool hasLine (GameObject source, GameObject target, bool variable = false)
	{
		// Compares stored endpoints exactly: the sticker or choice row for flow lines, the
		// VariableNode objects for variable lines.
		if (!variable) {
			foreach (var line in lines) {
				if (line.Value [0] == source && line.Value [1] == target) {
					return true;
				}
			}
		} else {
			foreach (var line in variableManager.variableLines) {
				if (line.Value [0].gameObject == source && line.Value [1].gameObject == target) {
					return true;
				}
			}
		}
		return false;
	}

	//get all targets of a sticker

	public List<GameObject> getTargets (GameObject source)
	{
		List<GameObject> list = new List<GameObject> ();
		// Returns the stored targets of every flow line whose stored source is this object, in
		// dictionary order.
		foreach (var line in lines) {
			if (line.Value [0] == source) {
				list.Add (line.Value [1]);
			}
		}
		return list;
	}

	/// <summary>
	/// Turns off sticker, StringNode, XMark and line colliders so clicks do not reach the board;
	/// each sticker under stickerParent needs a "StringNode" child and each line a "ColliderCube"
	/// child.
	/// </summary>
	public void disableAllStickers ()
	{
		foreach (Transform g in ScriptorControl.instance.stickerParent.transform) {
			g.GetComponent<BoxCollider2D> ().enabled = false;
			g.Find ("StringNode").GetComponent<CircleCollider2D> ().enabled = false;
			if (g.Find ("XMark") != null) {
				g.Find ("XMark").GetComponent<BoxCollider2D> ().enabled = false;
			}
		}
		foreach (Transform t in ScriptorControl.instance.lineParent.transform) {
			t.Find ("ColliderCube").GetComponent<BoxCollider2D> ().enabled = false;
		}
	}

	/// <summary>
	/// Reverses disableAllStickers with the same child-name requirements.
	/// </summary>
	public void enableAllStickers ()
	{
		foreach (Transform g in ScriptorControl.instance.stickerParent.transform) {
			g.GetComponent<BoxCollider2D> ().enabled = true;
			g.Find ("StringNode").GetComponent<CircleCollider2D> ().enabled = true;
			if (g.Find ("XMark") != null) {
				g.Find ("XMark").GetComponent<BoxCollider2D> ().enabled = true;
			}
		}
		foreach (Transform t in ScriptorControl.instance.lineParent.transform) {
			t.Find ("ColliderCube").GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	/// <summary>
	/// Creates the sticker for a loaded or copied state; dialogue and choice stickers get a
	/// copy-constructed state, other types keep the given object.
	/// </summary>
	private GameObject createStickerGO (StateNode sn)
	{
		GameObject go = null;

		if (sn.type == "dialogue") {
			go = Instantiate (dialogPrefab);
			DraggableSticker d = go.GetComponent<DraggableSticker> ();
			d.state = new DialogStateNode (sn as DialogStateNode);
			d.setPanelContent ();
		} else if (sn.type == "choice") {
			go = Instantiate (choicePrefab);
			DraggableSticker d = go.GetComponent<DraggableSticker> ();
			d.state = new ChoiceStateNode (sn as ChoiceStateNode);
			d.setPanelContent ();
		} else if (sn.type == "action") {
			go = Instantiate (actionPrefab);
			DraggableSticker d = go.GetComponent<DraggableSticker> ();
			d.state = sn as ActionStateNode;
			d.setPanelContent ();
		} else if (sn.type == "if") {
			go = Instantiate (ifPrefab);
			DraggableSticker d = go.GetComponent<DraggableSticker> ();
			d.state = sn as IfStateNode;
			d.setPanelContent ();
		} else if (sn.type == "end") {
			go = Instantiate (endPrefab);
			DraggableSticker d = go.GetComponent<DraggableSticker> ();
			d.state = sn as EndStateNode;
			d.setPanelContent ();
		} else if (sn.type == "variable") {
			go = Instantiate (variableManager.worldVisualVariablePrefab);
			DraggableSticker d = go.GetComponent<DraggableSticker> ();
			d.state = sn as VariableStateNode;
			d.setPanelContent ();
		} else if (sn.type == "Math") {
			go = Instantiate (variableManager.mathPrefab);
			DraggableSticker d = go.GetComponent<DraggableSticker> ();
			d.state = sn as MathStateNode;
			d.setPanelContent ();
		}
			
		// The later parent assignment replaces the first; variable and math stickers are moved
		// under the variable holder without keeping world position, and the saved posX/posY are
		// applied afterwards.
		go.transform.parent = stickerHolder.transform;
		Transform t = go.transform;
		t.parent = ScriptorControl.instance.stickerParent.transform;
		if (sn.type == "variable" || sn.type == "Math") {
			go.transform.SetParent (variableManager.variableHolder, false);
		}
		t.position = new Vector2 (sn.posX, sn.posY);
		stickers.Add (go);
		return go;
	}
}

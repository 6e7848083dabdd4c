/*
 * Keeps a choice sticker's visible rows in step with the ChoiceStateNode held by the
 * DraggableSticker on the same object. Setup adopts the existing first row. AddChoice clones that
 * row under choiceHolder, carries the add button down with it and grows the sticker;
 * RemoveLastChoice reverses this and disconnects the removed row's line. The lists choices and
 * choicesOutputNodes stay parallel, with each StringNode's index equal to its position. SetEditing
 * records which row the content and once handlers write into in the state's choices list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

    // class of the dialog sticker. Components accessible from instantiated play object.
    public class ChoiceSticker : MonoBehaviour {

    public Transform firstChoice;
    public Transform addChoiceButton;

    public StringNode openResponseOutput;

    public RectTransform choiceHolder;
    public RectTransform stickerFace;

    public Transform background;

    public List<Transform> choices;

    public int choiceIndex = -1;

    Vector2 offsetOfButton; // where the addChoiceButton will be afte each add. Let's the button tag along

    /// <summary>
    /// Position in choices of the row last passed to SetEditing; SaceContentChange and ToggleOnce
    /// index state.choices with it, so it must be set before they run.
    /// </summary>
    private int editingIndex = -1;

    public List<StringNode> choicesOutputNodes;

    /// <summary>
    /// Set by Setup, so Start and a first AddChoice don't both adopt firstChoice; whichever runs
    /// first does the setup.
    /// </summary>
    private bool setup = false;

	public Toggle openResponseToggle;
	public Toggle closedResponseToggle;

    // Use this for initialization
    void Start () {
        if (!setup)
        Setup ();
    }
		
    /// <summary>
    /// Rebuilds both lists with the first row alone and gives its StringNode index 0 plus the given
    /// text and once flag. It also stores the button's offset from that row so later rows can carry
    /// the button along.
    /// </summary>
    void Setup(string content = "", bool once = false) {
        choices = new List<Transform> ();
        choices.Add (firstChoice);

        this.choicesOutputNodes = new List<StringNode> ();
        var so = firstChoice.GetComponentInChildren<StringNode> ();
        so.index = 0;
        so.SetInputFieldContent(content, once);
        choicesOutputNodes.Add (so);

        offsetOfButton = addChoiceButton.position - firstChoice.position;

        setup = true;
    }
		
    // Update is called once per frame
    void Update () {
    }

    public void UpdateFaceContent(InputField uiInput) {
        
    }

    public void UpdatePopupContent(InputField faceInput) {

    }

	public void AddEmptyChoice() {
		this.AddChoice ();
	}

	public void SwitchToOpenResponse() {
		this.openResponseToggle.isOn = true;
		this.closedResponseToggle.isOn = false;
	}

	/// <summary>
	/// Writes the toggle value into the sticker's ChoiceStateNode as its open-response flag; the
	/// node is a reference type, so assigning it back stores the same object.
	/// </summary>
	public void ChangeResponse(bool huh) {
		Debug.Log (huh);
		var draggy = this.transform.GetComponent<DraggableSticker> ();
		ChoiceStateNode choice = draggy.state as ChoiceStateNode;
		choice.openResponseHuh = huh;
		draggy.state = choice;
		Debug.Log (choice.openResponseHuh);
	}

    /// <summary>
    /// Before setup, the first call only fills the existing first row: no state entry is added and
    /// no resize happens. Later calls place the clone 0.68 units below the last row. With
    /// fromScript false an empty IndexAndContent is appended to the state; AddAllFromNode passes
    /// true, so no entry is appended.
    /// </summary>
    public void AddChoice(bool fromScript = false, string newContent = "", bool once = false)
    {
        if (!setup) {
            Setup (newContent, once);
        }
        else {
            var choice = Instantiate (firstChoice.gameObject);
            choice.transform.position = choices[choices.Count - 1].position
                                        + new Vector3(0f, -0.68f, 0f);
            choice.transform.parent = choiceHolder;
            choice.transform.localScale = new Vector3 (1f, 1f, 1f);
            choices.Add(choice.transform);
            StringNode so = choice.GetComponentInChildren<StringNode> ();
            so.index = choicesOutputNodes.Count;
            choicesOutputNodes.Add (so);
            // Named from the count after adding: the first clone after the original row becomes
            // "Choice 2".
            choice.name = "Choice " + choices.Count;
            so.GetComponent<Image> ().color = Color.white;


            // Keeps the button at the same offset from the newest row that it had from the first.
            addChoiceButton.position = (choice.transform.position + offsetOfButton.XYZ());
        
            if (!fromScript) {
                var draggy = this.transform.GetComponent<DraggableSticker> ();
                ChoiceStateNode state = draggy.state as ChoiceStateNode;
                state.choices.Add (new IndexAndContent());
                draggy.state = state;
            }
            so.SetInputFieldContent (newContent, once);

            // Fix length if necessary
            if (choices.Count > 2) {
                // From the third row on, each add grows the sticker by 0.16, matched by the shrink
                // in RemoveLastChoice; going from 2 to 4 rows grows by 0.32 and removing back to 2
                // shrinks by the same.
                ScaleSize (+0.16f);
            }
        }
    }

    public void RemoveLastChoice()
    {
        // The first row is never removed; the last state entry, any connected line, the row object
        // and both list entries are dropped together.
        if (choices.Count > 1){
			var draggy = this.transform.GetComponent<DraggableSticker> ();
			ChoiceStateNode state = draggy.state as ChoiceStateNode;
			state.choices.RemoveAt (state.choices.Count - 1);
			draggy.state = state;

			var c = choices [choices.Count - 1];

			// if we have a connect disconnect
			if (c.GetComponentInChildren<StringNode> ().connectedLine != null) {
				c.GetComponentInChildren<StringNode> ().connectedLine.disconnect();
			}

			Destroy (c.gameObject);
			choices.RemoveAt (choices.Count - 1);
			choicesOutputNodes.RemoveAt (choicesOutputNodes.Count - 1);
            // The button goes back to its offset from the new last row.
            this.addChoiceButton.position = choices [choices.Count - 1].position + offsetOfButton.XYZ();

			// fix length if necessary
			if (choices.Count >= 2) {
				ScaleSize (-0.16f);
			}
        }
    }

    /// <summary>
    /// Stores edited text into the state entry at editingIndex; SetEditing must already have been
    /// called for the row.
    /// </summary>
    public void SaceContentChange(string content) {
		var draggy = this.transform.GetComponent<DraggableSticker> ();
		ChoiceStateNode state = draggy.state as ChoiceStateNode;
		state.choices [this.editingIndex].content = content;
    }

    public void ToggleOnce(bool toggle) {
		var draggy = this.transform.GetComponent<DraggableSticker> ();
		ChoiceStateNode state = draggy.state as ChoiceStateNode;
		state.choices [this.editingIndex].once = toggle;
    }
    /// <summary>
    /// Linear scan over the rows; if the transform is not among them, editingIndex keeps its
    /// previous value.
    /// </summary>
    public void SetEditing(Transform choice){
        int index = 0;
        foreach(Transform t in choices) {
            if (t==choice) {
                editingIndex = index;
            }
            ++index;
        }
    }

    /// <summary>
    /// Moves the face down by amt, stretches the background by twice amt and recentres it, and
    /// moves the holder up by amt; a call with -amt undoes a call with amt.
    /// </summary>
    public void ScaleSize(float amt) {
        stickerFace.localPosition += new Vector3 (0f, -amt, 0f);

        // 높이.
        background.localScale += new Vector3(0f, amt*2, 0f);
        background.localPosition += new Vector3(0f, -amt, 0f);

        // 최초 초이스.
        choiceHolder.localPosition += new Vector3(0f, amt, 0f);
    }

	/// <summary>
	/// Adds one row per entry, in order, showing each entry's content and once flag; the first
	/// entry fills the existing row when the sticker has not been set up yet.
	/// </summary>
	public void AddAllFromNode(ChoiceStateNode csn) {
		Debug.Log ("going");
		foreach (IndexAndContent iac in csn.choices) {
			Debug.Log (iac.once);
			this.AddChoice (true, iac.content, iac.once);
		}
	}
}

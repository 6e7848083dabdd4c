using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Shows a spoken line on a UI Panel associated with an initial scene.
public class DialogBox : MonoBehaviour {
	public CharacterSpeakBubble cSpeakBubble;

	// UI Panel components
	public Text dialogText; // Displays LHS (character's utterance) of dialog.
	public Text choiceText; // Displays RHS (dialog buttons) of dialog.
	public Transform holder; // Parent transform holding response button and RHS choice
	public InputField openResponseInput; // Displays open response inputfield.

	private int choiceOn; // Index of what choice is showing.
	public DialogSpeaker speaker; // Holds the close response buttons.

	public GameObject sceneControl; // Holds state iterator.
	private bool choiceClosed = false;

	public bool choicesShown = false; // Check if there are any choices displaying
	public StateIterator iterator;
	public List<string> currentChoices;
	public int status;
	public bool gotoNext = false;


	public GameObject dialogPanel, choicePanel;
	public Vector3 dialogAlonePosition, dialogueWithChoicePosition;
	public Sprite dizzyHead;//show when the speaker is not the npc itself
	public Image speakerHead;
	public Button nextButton;
	public float xAlone;
    public GameObject dialogChoiceTextButtonPrefab;
    public GameObject dialogChoicesPanel;
    private List<DialogChoiceTextButton> choiceButtons = new List<DialogChoiceTextButton>();
	public SolraVik.Analytics analytics;

    // Use this for initialization
    void Start () {
		gotoNext = false;
		choicesShown = false;
		choiceClosed = false;
		choiceOn = 0;
		xAlone = Screen.width / 2;//the x position of the dialog when alone
		dialogAlonePosition.x = xAlone;
	}

	// Update is called once per frame
	void Update () {
	}

	public void NextChoice() {
        if (currentChoices != null && currentChoices.Count > 0) {
			Track (analytics.ChoiceHoverEnd);
			choiceOn = (choiceOn + 1) % currentChoices.Count;
			ShowChoice ();
		} 
	}
    
	public void PreviousChoice() {
        if (currentChoices != null && currentChoices.Count > 0)
        {
            Track (analytics.ChoiceHoverEnd);
            choiceOn = (choiceOn - 1 + currentChoices.Count) % currentChoices.Count;
            ShowChoice ();
		} 
	}
    

	public void ShowDialog(GameObject speaker, string text) {
		text = IteratorUtilities.replaceVariables (text);
		if (!choiceClosed && currentChoices.Count == 0) {
			choiceClosed = true;
		}
		dialogText.text = text;
		if (speaker != null) {
			if (speaker.GetComponent<NPC> () != null) {
				speakerHead.sprite = speaker.GetComponent<NPC> ().headTexture;
			} else {
				speakerHead.sprite = dizzyHead;
			}
		}
		else {
			speakerHead.sprite = dizzyHead;
		}

	}

	public void TurnOnOpenResponse() {
		openResponseInput.gameObject.SetActive (true);
		holder.gameObject.SetActive (false);
	}

	public void TurnOffOpenResponse() {
		openResponseInput.gameObject.SetActive (false);
		holder.gameObject.SetActive (true);
	}

	public void ClearChoices () {
        choicesShown = false;
        currentChoices.Clear();
        foreach (DialogChoiceTextButton button in choiceButtons) {
            Destroy(button.gameObject);
        }
        choiceText.text = string.Empty;
        choiceButtons.Clear() ;
    }

	public void ClearDialog () {
		dialogText.text = string.Empty;
	}

	public void ShowChoice () {
		if (choiceClosed) {
			choiceClosed = false;
		}
		List<string> tempConnections = new List<string> ();
		if (currentChoices != null) {
			int i = 0;
            string choice = currentChoices [choiceOn];
            string newChoice = IteratorUtilities.replaceVariables(choice);
			choiceText.text = newChoice;
			choicesShown = true;
			Track (analytics.ChoiceHoverStart);
		}
	}

	public void SetChoices(List<string> choiceList) {
        choiceOn = 0;
        currentChoices = new List<string>(choiceList);
        if (currentChoices.Count > 0) {
            ShowChoice();
        }
    }

	void Track(System.Action<int, int, int, string> track) {
		ChoiceStateNode node = IteratorUtilities.iterator.sceneStates.currentState as ChoiceStateNode;
		track (choiceOn, node.choices.Find (c => c.content == currentChoices [choiceOn]).index, node.index, choiceText.text);
	}

	// Leave experiment mode on the main camera.
	public void terminate() {
		Camera.main.GetComponent<ExperimentCameraMovement> ().isInExperiment = false;
	}

	// Exit dialog upon user selection.
	public void Next () {
		if (choicesShown) {
			Track (analytics.ChoiceSelect);
			Track (analytics.ChoiceConfirm);
		}
		IteratorUtilities.iterator.choiceChosenText = string.Empty;
		gotoNext = IteratorUtilities.iterator.sceneStates.currentState.getType () == "dialogue";
		IteratorUtilities.iterator.sceneStates.currentState.done = !gotoNext;
		IteratorUtilities.iterator.choiceChosen = choiceOn;
	}

    // Disable next button
    public void DisableNextButton() {
        if (nextButton != null) {
            nextButton.GetComponent<Image>().color = Color.grey;
            nextButton.GetComponent<Button>().interactable = false;
        }
    }

    // Enable next button
    public void EnableNextButton() {
        if (nextButton != null) {
            nextButton.GetComponent<Image>().color = Color.white;
            nextButton.GetComponent<Button>().interactable = true;
        }
    }
}

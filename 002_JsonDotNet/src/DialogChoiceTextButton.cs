/*
 * Shows one numbered dialogue choice; a click records the choice on the shared iterator, enables
 * the dialog box's next button and plays a click.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DialogChoiceTextButton : UnityEngine.MonoBehaviour {
	public UnityEngine.UI.Text uiText;
	private string text;
	private int number;
	public DialogBox dialogBox;
	public void SetText(string text, int num) {
		number = num;
		this.text = text;
		uiText.text = num+". "+text;
	}

	public void setChosenText() {
		// Stored zero-based, so the choice shown as "1." is saved as 0.
		IteratorUtilities.iterator.choiceChosen = number-1;
		IteratorUtilities.iterator.choiceChosenText = text;
		dialogBox.EnableNextButton();
		GameControl.instance.sound.PlayClick();
	}


	public void TrackHoverStart()
	{
	}

	public void TrackHoverEnd()
	{
	}
}

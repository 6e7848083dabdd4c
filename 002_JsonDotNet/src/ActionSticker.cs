/*
 * Mirrors a popup editor onto a sticker's face. Every frame the face's object, action and three
 * parameter title labels are copied from the popup. The three input fields are copied only on
 * demand, face from popup or popup from face, through two public methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionSticker : MonoBehaviour {

	// Stickers.
	public Text faceObject;
	public Text faceAction;
	public Text popupObject;
	public Text popupAction;

	// Param stuff.
	public Text faceInput1Title;
	public Text faceInput2Title;
	public Text faceInput3Title;
	public Text popupInput1Title;
	public Text popupInput2Title;
	public Text popupInput3Title;

	public InputField faceInput1;
	public InputField faceInput2;
	public InputField faceInput3;
	public InputField popupInput1;
	public InputField popupInput2;
	public InputField popupInput3;

	public ListBox params1LB;
	public Toggle param1Loop;
	public Toggle param2Wait;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		faceInput1Title.text = popupInput1Title.text;
		faceInput2Title.text = popupInput2Title.text;
		faceInput3Title.text = popupInput3Title.text;
		faceObject.text = popupObject.text;
		faceAction.text = popupAction.text;
    }

	/// <summary>
	/// Calling this and then UpdatePopupInputs leaves both sides holding the popup's values,
	/// because each method overwrites one side from the other.
	/// </summary>
	public void UpdateFaceInputs() {
		faceInput1.text = popupInput1.text;
		faceInput2.text = popupInput2.text;
		faceInput3.text = popupInput3.text;
	}

	public void UpdatePopupInputs() {
		popupInput1.text = faceInput1.text;
		popupInput2.text = faceInput2.text;
		popupInput3.text = faceInput3.text;
	}
}

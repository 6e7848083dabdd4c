using UnityEngine;
using UnityEngine.UI;

// class of the dialog sticker. Components accessible from instantiated play object.
public class DialogSticker : MonoBehaviour {

	public InputField faceContent;
	public Text faceSpeaker;

	// Use this for initialization
	void Start () {
    }

	// Update is called once per frame
	void Update () {
    }

	public void UpdateFaceContent(InputField uiInput) {
		faceContent.text = uiInput.text;
    }

	public void UpdatePopupContent(InputField faceInput) {
		
	}
}

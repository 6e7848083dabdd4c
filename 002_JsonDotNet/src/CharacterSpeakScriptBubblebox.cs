/*
 * Shows one speech box per speaking object on the shared DialogCanvas. The box holds either a
 * single line of text that is dismissed by clicking it, or a list of choices paged with left and
 * right buttons and confirmed with a select button. Strings first pass through convertStrTag,
 * which fills in field values and simple arithmetic. Clicks report back to ScriptorSceneControl:
 * dismissing text sets onDetection, while picking a choice stores its index in nextChoice and sets
 * switchToNext. Update keeps the box horizontally aligned with the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Linq;

public class CharacterSpeakScriptBubblebox : MonoBehaviour
{
	GameObject dialogCanvas;
	GameObject dialogBox;
	public GameObject dialogboxPrefab;
	private static string[] calOper = {"+", "-", "*", "/"};
	int currPage;
	ScriptorSceneControl ssc;
	[HideInInspector]
	public bool displayDialog;
	string dialogStr;
	[HideInInspector]
	public bool displayChoice;
	List<string> choiceStrs;
	List<string> strCuts;
	public int strCutLength = 30;
	// Use this for initialization
	void Start ()
	{
		ssc = GameObject.Find ("SceneControl").GetComponent<ScriptorSceneControl> ();
		dialogCanvas = GameObject.Find("DialogCanvas");
		dialogBox = Instantiate (dialogboxPrefab);
		dialogBox.transform.SetParent (dialogCanvas.transform, false);
		// activeDialogBox and deactiveDialog find the box again under the canvas by this exact
		// name.
		dialogBox.name = this.gameObject.name + "DialogBox";
		dialogBox.SetActive (false);
		strCuts = new List<string> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		adjustDialogPos ();
	}

	public void stopSpeak ()
	{
		displayDialog = false;
		displayChoice = false;
		deactiveDialog ();
	}

	public void speakDialog (string dialogString)
	{
		dialogStr = convertStrTag (dialogString);
		displayDialog = true;
		activeDialogBox (true);
	}

	public void speakChoice (List<string> inputStrs)
	{
		choiceStrs = new List<string> ();
		for (int i = 0; i < inputStrs.Count; i++) {
			choiceStrs.Add (convertStrTag (inputStrs [i]));
		}
		displayChoice = true;
		// The first choice shown is the one at currPage, which choiceClick resets to 0 after each
		// pick.
		activeDialogBox (false);
	}

	private void activeDialogBox (bool isDialog)
	{
		dialogCanvas.transform.Find (this.gameObject.name + "DialogBox").gameObject.SetActive (true);
		adjustDialogPos ();

		Transform dialogBoxChild = dialogCanvas.transform.Find (this.gameObject.name + "DialogBox");
		GameObject content = dialogBoxChild.Find ("Content").gameObject;
	
		GameObject btnSelect = dialogBoxChild.Find ("BtnSelect").gameObject;
		GameObject btnLeft = dialogBoxChild.Find ("BtnLeft").gameObject;
		GameObject btnRight = dialogBoxChild.Find ("BtnRight").gameObject;
		Text contentText = content.transform.Find ("Text").gameObject.GetComponent<Text> ();
		if (isDialog) {
			// The same box is reused for every line, so old listeners are removed before adding;
			// otherwise earlier handlers would fire as well.
			content.GetComponent<Button> ().onClick.RemoveAllListeners ();
			content.GetComponent<Button> ().onClick.AddListener (() => {
				dialogClick ();
			});
			btnSelect.SetActive (false);
			strCuts.Clear();
			contentText.text = dialogStr;
			if(strCuts.Count <= 1)
			{
				btnLeft.SetActive(false);
				btnRight.SetActive(false);
			}
			else
			{
				addListenerForPageBtn(btnLeft, btnRight, contentText);
			}
		}
		else {
		
			content.GetComponent<Button> ().onClick.RemoveAllListeners ();
			contentText.text = choiceStrs [currPage];
			btnSelect.SetActive (true);
			btnLeft.SetActive (true);
			btnRight.SetActive (true);
			btnSelect.GetComponent<Button> ().onClick.RemoveAllListeners ();
			btnSelect.GetComponent<Button> ().onClick.AddListener (() => {
				choiceClick ();
			});
			addListenerForPageBtn(btnLeft, btnRight, contentText);
		}
	}

	void addListenerForPageBtn(GameObject leftPageBtn, GameObject rightPageBtn, Text contentText) {
		leftPageBtn.GetComponent<Button> ().onClick.RemoveAllListeners ();
		rightPageBtn.GetComponent<Button> ().onClick.RemoveAllListeners ();
		// Both handlers clamp the page to the range 0 to Count-1: with three choices, pressing
		// right on page 2 stays on 2, and pressing left on page 0 stays on 0.
		leftPageBtn.GetComponent<Button> ().onClick.AddListener (() => {
			currPage = currPage > 0 ? currPage - 1 : 0;
			contentText.text = choiceStrs [currPage];
		});
		rightPageBtn.GetComponent<Button> ().onClick.AddListener (() => {
			currPage = currPage < choiceStrs.Count - 1 ? currPage + 1 : choiceStrs.Count - 1;
			contentText.text = choiceStrs [currPage];
		});
	}

	void cutString (string s)
	{
		strCuts.Clear ();
		dialogStr = dialogStr.Trim ();
		int currIndex = strCutLength;
		int lastIndex = 0;
		while(currIndex < dialogStr.Length)
		{
			while(dialogStr.Substring(currIndex, 1) != " " && currIndex < dialogStr.Length)
			{
				currIndex++;
			}
			if (currIndex >= dialogStr.Length)
				break;
			strCuts.Add(s.Substring(lastIndex, currIndex - lastIndex - 1));
			print(s.Substring(lastIndex, currIndex - lastIndex - 1));
			lastIndex = currIndex;
			currIndex += strCutLength;
		}
		strCuts.Add(s.Substring(lastIndex, currIndex - lastIndex - 1));
		print(s.Substring(lastIndex, currIndex - lastIndex - 1));
		currPage = 0;
	}

	void deactiveDialog ()
	{
		dialogCanvas = GameObject.Find ("DialogCanvas");
		dialogCanvas.transform.Find (this.gameObject.name + "DialogBox").gameObject.SetActive (false);
	}

	void dialogClick ()
	{
		stopSpeak ();



		ssc.onDetection = true;
	}

	void choiceClick ()
	{
		stopSpeak ();
		// The chosen index is passed on before currPage is reset to 0 for the next choice list.
		ssc.nextChoice = currPage;
		currPage = 0;
		ssc.switchToNext = true;
	}

	void adjustDialogPos ()
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
		Vector2 v2 = dialogBox.GetComponent<RectTransform> ().anchoredPosition;
		// Subtracting half the screen width turns the screen x into an offset from the canvas
		// centre; the box's current y is kept.
		dialogBox.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (pos.x - Screen.width / 2, v2.y);
	}

	string convertStrTag (string inputStr)
	{
		// Field tags are replaced before braces are evaluated, so a brace expression can contain a
		// value read from a tag.
		string temp = convertBracket (inputStr, 0);
		return convertBrace (temp);
	}

	// 處理所有YYYY.Text之Tag
	string convertBracket (string inputStr, int beginIndex)
	{
		// Expects tags of the form [Object.field]. The object is found with GameObject.Find, its
		// component type is the part of the name before the first '_', and the public field is
		// read by reflection and converted with ToString. For example, [Podium_A.score] reads the
		// score field of the Podium component on Podium_A. The recursive call resumes the '['
		// search after the inserted value, so a '[' inside that value is not expanded again.
		int target = inputStr.IndexOf ("[", beginIndex);
		if (target < 0)
			return inputStr;
		int endTarget = inputStr.IndexOf ("]");
		string headString = inputStr.Substring (0, target);
		string tailString = inputStr.Substring (endTarget + 1);
		string tag = inputStr.Substring (target + 1, endTarget - target - 1);
		int gameObjectEndIndex = tag.IndexOf (".");
		string gameObjectString = tag.Substring (0, gameObjectEndIndex);
		string valueString = tag.Substring (gameObjectEndIndex + 1);
		string type = gameObjectString.Split ('_') [0];
		Object obj = GameObject.Find (gameObjectString).GetComponent (type);
		string value = obj.GetType ().GetField (valueString).GetValue (obj).ToString ();
		return convertBracket (headString + value + tailString, headString.Length + value.Length);
	}
	
	// 處理{}內之計算
	string convertBrace (string inputStr)
	{
		// Takes the first '}' and the last '{' before it, so the innermost pair is evaluated
		// first, and recurses until no '}' remains.
		int target = inputStr.IndexOf ("}");
		if (target < 0)
			return inputStr;
		string tag1 = inputStr.Substring (0, target);
		int startTarget = tag1.LastIndexOf ("{");

		tag1 = inputStr.Substring (startTarget + 1, target - startTarget - 1);
		string head = inputStr.Substring (0, startTarget);
		string tail = inputStr.Substring (target + 1);

		float result = 0;
		// Operators are tried in the order + - * /, and the first one found splits the text into
		// two floats. For {3*4}, the + and - searches fail and * gives 12. With no operator the
		// result is 0.
		for (int i = 0; i < calOper.Length; i++) {
			int oper = tag1.IndexOf (calOper [i]);
			if (oper >= 0) {
				float num1 = float.Parse (tag1.Substring (0, oper));
				float num2 = float.Parse (tag1.Substring (oper + 1));
				switch (i) {
				case 0:
					result = (num1 + num2);
					break;
				case 1:
					result = (num1 - num2);
					break;
				case 2:
					result = (num1 * num2);
					break;
				default:
					result = (num1 / num2);
					break;
				}
				break;
			}
		}
		string inputNum = result.ToString ();
	
		return convertBrace (head + inputNum + tail);
	}
}

/*
 * Shows dialog lines and choice prompts in a screen-wide panel, and reports each finished one back
 * to the ScriptorSceneControl on the "SceneControl" object. speakDialog and speakChoice fill the
 * panel, freeze the player and set status to 0 or 1. The click callbacks only raise a flag. The
 * next Update turns that flag into speakFinish, which hides the panel, restores the player and
 * signals the scene control. speakDialog has to run before speakChoice, because the choice prompt
 * repeats the last dialog line above the options. Start expects the child hierarchy Panel,
 * Dialogbox, Choicebox/ChoiceText and DialogImage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DialogCanvas : MonoBehaviour {

	/// <summary>
	/// Raised by onClickDialog and onClickChoicetext and cleared at the end of every Update, so it
	/// lives for at most one frame.
	/// </summary>
	private bool isDetectClickFinished = false;


	private GameObject dialogbox;
	private GameObject choicetext;
    private GameObject panel;
    public GameObject pagerPref;
    public float pagerInterval;
    /// <summary>
    /// Index of the choice on screen. DialogIndicator writes it, speakFinish sends it to the scene
    /// control as nextChoice and then resets it to 0.
    /// </summary>
    public int currPage;

    /// <summary>
    /// -1 means nothing is shown, 0 means a dialog line is waiting for a click, 1 means a choice
    /// prompt is waiting for a click.
    /// </summary>
    public int status = -1;

    private List<string> choices;

    private ScriptorSceneControl ssc;
    private DialogCanvasCallbacks callbackScript;
    /// <summary>
    /// Trimmed text of the latest speakDialog call, reused by speakChoice.
    /// </summary>
    private string lastDialog = "";

    private CharacterControlScript ccsPlayer;

    private Rect dialogboxRect;
	public Color inactiveColor = new Color (0.0f, 1f, 1f);
	public Color activeColor = new Color (0.5f, 0.5f, 0.5F);
    public Color activeColor2= new Color(0f, 0.5f, 1f);

    public int userIDLength;

    public Texture2D tex;
    public Texture2D texDefault;
    void Start ()
    {
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();

        callbackScript = gameObject.GetComponent<DialogCanvasCallbacks>();

        panel = transform.Find("Panel").gameObject;
        resizePanel();
        dialogbox = panel.transform.Find("Dialogbox").gameObject;
        GameObject choicebox = panel.transform.Find("Choicebox").gameObject;
        choicetext = choicebox.transform.Find("ChoiceText").gameObject;

        // Starts with every box hidden, which matches status -1.
        deactiveAll();
        

        if (GameObject.Find("Player") != null)
        {
            ccsPlayer = GameObject.Find("Player").GetComponent<CharacterControlScript>();
        }

        GameObject IDText = GameObject.Find("UserID");
        if(IDText != null)
        {
            string id = SystemInfo.deviceUniqueIdentifier + "";
            // Keeps the last userIDLength characters. For example, 8 on a 40-character identifier
            // keeps characters 32 to 39. A length larger than the identifier makes Substring
            // throw.
            id = id.Substring(id.Length - userIDLength, userIDLength);
            
            IDText.GetComponent<TextMesh>().text = "User ID: " + id;
            // Assumes a "Player" object exists whenever "UserID" does. The shortened id also
            // becomes the player's name.
            GameObject.Find("Player").GetComponent<Player>().playerName = id;
        }
    }
    void Update()
    {
        resizePanel();

        if (status == 0)
        {
            if(isDetectClickFinished)
            {
                speakFinish(true);
            }
        }
        else if(status == 1)
        {
            if (isDetectClickFinished)
            {
                speakFinish(false);
            }
        }
        // Cleared whatever the status, so a click made while nothing is shown is dropped and does
        // not close the next dialog at once.
        isDetectClickFinished = false;
    }
    // Summary: Modifies the dialog panel such that it's at appropriate proportions.
    private void resizePanel()
    {
        // A quarter of the screen height, e.g. 1080 gives 270 and an anchored y of 133. Because
        // this runs every frame, the panel follows resolution changes.
        float panelHeight = (Screen.height * 2.5f) / 10;
        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(panel.GetComponent<RectTransform>().anchoredPosition.x,
                                                                           panelHeight / 2 - 2);
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width + 6, panelHeight);
        panelHeight = Screen.height - panelHeight;
    }

    public void onMouseOverDialog()
    {
        dialogbox.GetComponent<Text>().color = activeColor;
        // Needs a CustomCursor on this same GameObject. The flag is cleared while the pointer is
        // over clickable text.
        GetComponent<CustomCursor>().isDefault = false;
    }
    
    public void onMouseExitDialog()
    {
        dialogbox.GetComponent<Text>().color = inactiveColor;
        GetComponent<CustomCursor>().isDefault = true;
    }

    public void onMouseOverChoice()
    {
        choicetext.GetComponent<Text>().color = activeColor;
        GetComponent<CustomCursor>().isDefault = false;
    }
    
    public void onMouseExitChoice()
    {
        choicetext.GetComponent<Text>().color = inactiveColor;
        GetComponent<CustomCursor>().isDefault = true;
    }

    public void onClickDialog()
    {
        isDetectClickFinished = true;
    }

    public void onClickChoicetext()
    {
        isDetectClickFinished = true;
    }

    public void speakDialog(GameObject speaker, string dialog)
    {
        GameObject dbox = activeDialogBox();
        dialog = dialog.Trim();
        dbox.GetComponent<Text>().text = dialog;

        // Lines of 90 characters or more are left-aligned and shorter ones are centered. Trimming
        // comes first, so edge spaces do not count.
        if (dialog.Length >= 90)
        {
            dbox.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
        }
        else
        {
            dbox.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        }

        Image dialogImage = panel.transform.Find("DialogImage").gameObject.GetComponent<Image>();
        // An NPC portrait is used if the speaker has one, otherwise the speaker must carry a
        // Player component.
        if (speaker.GetComponent<NPC>() != null)
        {
            dialogImage.sprite = speaker.GetComponent<NPC>().headTexture;
        }
        else
        {
            dialogImage.sprite = speaker.GetComponent<Player>().headTexture;
        }

        status = 0;
        lastDialog = dialog;
        if (ccsPlayer != null)
        {
            // The player stays frozen until speakFinish calls activate.
            ccsPlayer.deactivate();
        }
    }
    
    /* Summary: Activates choicebox and shows the first choice */
	public void speakChoice(List<string> choices)
    {
        // The list is kept by reference, because jumpToPage indexes it later. It must hold at
        // least one entry, since the first option is shown straight away.
        this.choices = choices;
        GameObject cbox = activeChoiceBox();
        GameObject ctext = cbox.transform.Find("ChoiceText").gameObject;
        ctext.GetComponent<Text>().text = choices[0].Trim();

        GameObject dialogText = cbox.transform.Find("DialogText").gameObject;
        lastDialog = lastDialog.Trim();
        dialogText.GetComponent<Text>().text = lastDialog;
        // The threshold here is 67 rather than 90, so the repeated line switches to left alignment
        // sooner.
        if (lastDialog.Length >= 67)
        {
          dialogText.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
        }
        else
        {
          dialogText.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        }
      

        initPager(cbox);

        if (ccsPlayer != null)
        {
            ccsPlayer.deactivate();
        }

        // Needs a main camera carrying ExperimentCameraMovement. speakFinish leaves the flag set,
        // and only terminate clears it.
        Camera.main.GetComponent<ExperimentCameraMovement>().isInExperiment = true;

        
        Image dialogImage = panel.transform.Find("DialogImage").gameObject.GetComponent<Image>();
        dialogImage.sprite = GameObject.Find("Player").GetComponent<Player>().headTexture;
        status = 1;
    }

    public void terminate()
    {
        Camera.main.GetComponent<ExperimentCameraMovement>().isInExperiment = false;
    }

    /* Summary: Creates pager objects for each choice */
    private void initPager(GameObject cbox)
    {
        GameObject indicator = cbox.transform.Find("ChoiceIndicator").gameObject;

        //destroy pagers from previous dialog
        foreach (Transform child in indicator.transform)
        {
            // Removes the pagers built for the previous choice prompt.
            Destroy(child.gameObject);
        }

        //create new pagers
        for (int i = 0; i < choices.Count; i++)
        {
            GameObject indicatorObject = Instantiate(pagerPref);
            indicatorObject.transform.parent = indicator.transform;
            // The "Pager" + index name is how activePager finds a pager, and DialogIndicator reads
            // the index back from character 5.
            indicatorObject.name = "Pager" + i;

            //position the pager
            indicatorObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(pagerInterval * ((1f - choices.Count) / 2.0f + i), 0);
            indicatorObject.GetComponent<Image>().color = inactiveColor;
        }

        //activate the first pager
        activePager(cbox, 0);
    }

    /* Summary: Activates the given pager, inactivates all other pagers */
    private void activePager(GameObject cbox, int page)
    {
        GameObject indicator = cbox.transform.Find("ChoiceIndicator").gameObject;

        foreach (Transform child in indicator.transform)
        {
            // Compares by object name only, so the pager to highlight is chosen by its "Pager" +
            // page name.
            if (child.gameObject.name != "Pager" + page)
            {
                child.gameObject.GetComponent<Image>().color = inactiveColor;
            }
            else
            {
                child.gameObject.GetComponent<Image>().color = activeColor2;
            }
        }
    }

    private GameObject activeDialogBox()
    {
        // activated dialogbox.
        GameObject speakbox = panel.transform.Find("Dialogbox").gameObject;
        speakbox.SetActive(true);
        GameObject dialogImage = panel.transform.Find("DialogImage").gameObject;
        dialogImage.SetActive(true);
        return speakbox;
    }

    private GameObject activeChoiceBox()
    {
        GameObject choicebox = panel.transform.Find("Choicebox").gameObject;
        choicebox.SetActive(true);
        GameObject dialogImage = panel.transform.Find("DialogImage").gameObject;
        dialogImage.SetActive(true);
        return choicebox;
    }

    public void deactiveAll()
    {
        GameObject speakbox = panel.transform.Find("Dialogbox").gameObject;
        speakbox.SetActive(false);
        GameObject choicebox = panel.transform.Find("Choicebox").gameObject;
        choicebox.SetActive(false);
        GameObject dialogImage = panel.transform.Find("DialogImage").gameObject;
        dialogImage.SetActive(false);
    }

    public void jumpToPage(int pageNum)
    {
      GameObject choicebox = panel.transform.Find("Choicebox").gameObject;
      GameObject ctext = choicebox.transform.Find("ChoiceText").gameObject;
      // Both the text and the highlighted pager come from currPage, which the caller sets before
      // this runs.
      ctext.GetComponent<Text>().text = choices[currPage];
      activePager(choicebox, currPage);
    }

    private void speakFinish(bool isDialog)
    {
        deactiveAll();

        if (isDialog)
        {
            // A finished dialog line only raises onDetection on the scene control.
            ssc.onDetection = true;
        }
        else
        {
            // A finished choice passes the chosen index on and requests the next step. currPage
            // goes back to 0 so the next prompt starts on its first option.
            ssc.nextChoice = currPage;
            currPage = 0;

            ssc.switchToNext = true;
        }

        if (ccsPlayer != null)
        {
            ccsPlayer.activate();
        }
        Image dialogImage = panel.transform.Find("DialogImage").gameObject.GetComponent<Image>();
        dialogImage.sprite = null;
        status = -1;

    }
}

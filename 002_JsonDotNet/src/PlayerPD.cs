/*
 * Extends the NPC behaviour with a character picker: Start adds a "Pick Character" action, and
 * Setup builds one image button per sprite in the "Player" sprite list. playAction 2 opens the
 * panel. A button click stores the chosen sprite as speakerHead and registers this object as the
 * speaker. runDetection 2 reports whether a choice has been made.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPD : NPCPD {

	List<Sprite> playableCharacters;

	public RectTransform characterSelectPanel;

	bool selected = false;
	// Use this for initialization
	new public void Start () {
		base.Start ();
		actions.Add(new MadAction("Pick Character", new string[] { }));
		Setup ();
    }

	public void Setup(){
		if(playableCharacters == null){
			playableCharacters = new List<Sprite>(GameControl.instance.resources.GetSpriteList("Player"));
		}

		int number = 0;
		if(playableCharacters != null){
			foreach(Sprite sprite in playableCharacters){
				
				GameObject tempObject = new GameObject("Character " + number);
				Image newImage = tempObject.AddComponent<Image>();

				newImage.sprite = sprite;
				tempObject.transform.SetParent(characterSelectPanel, false);
				tempObject.transform.localScale = new Vector3(1, 1, 1);
				tempObject.transform.localPosition = VectorUtilities.XYSetZ(VectorUtilities.XY(tempObject.transform.localPosition), 0f);
				Button newButton = tempObject.AddComponent<Button>();
				// Copied on each iteration because number is declared outside the loop; capturing
				// number directly would give every button the final count.
				int tempInt = number;
				newButton.onClick.AddListener(() => {
					ButtonClicked(tempInt);
				});
				number++;

			}

			if(characterSelectPanel != null){
				// Places the panel at the horizontal centre, three quarters of the way up the
				// screen, then sets its local z to -10.
				characterSelectPanel.position = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width/2, 3 * Screen.height/4));
				characterSelectPanel.localPosition = VectorUtilities.XYSetZ(VectorUtilities.XY(characterSelectPanel.localPosition), -10f);
			}
		}


	}

    public override void playAction(int actionIndex, List<string> pList)
    {
		switch (actionIndex) {
		case 2:
			selected = false;
			characterSelectPanel.gameObject.SetActive(true);
			break;
		default:
			base.playAction(actionIndex,pList);
			break;
		}
	}

    public override bool runDetection(int detectionIndex)
    {
        CharacterMoveScript charMove = gameObject.GetComponent<CharacterMoveScript>();
        switch (detectionIndex)
        {
            case 2:
                return selected;
            default:
                return base.runDetection(detectionIndex);
        }
    }

    public void ButtonClicked(int index) {
        speakerHead = playableCharacters[index];
        // The speaker entry is keyed by the GenericObjectActions reference name, the same key that
        // is passed to SetHead.
        GameControl.instance.objectList.speakingAssets[gameObject.GetComponent<GenericObjectActions>().refrenceName] =this;
        GameControl.instance.SetHead(gameObject.GetComponent<GenericObjectActions>().refrenceName);
		selected = true;
        characterSelectPanel.gameObject.SetActive (false);
    }
}

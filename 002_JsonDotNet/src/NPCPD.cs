/*
 * Offers two scripted actions for an NPC, a forward move by an amount and a sprite flip, and
 * reports their completion through runDetection. playAction disables the dialog's next button for
 * the move and sets onDetection on the scene control so detection gets polled. Detection 0 is true
 * once the mover stops, and detection 1 is true after the flip.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class NPCPD : DetectableAndPlayable {
    private ScriptorSceneControl ssc;

    public CharacterMoveScript cms;
    public bool done;
    public Sprite speakerHead;
    public int Count = 5;

    private Button nextB;

    public void Start() {
        ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
        done = false;
        if(actions == null) {
            actions = new List<MadAction>();
        }
        // Move Forward is added before Turn Around, matching cases 0 and 1 below when the list
        // starts empty.
        actions.Add(new MadAction("Move Forward", new string[] { "Amount" }));
        actions.Add(new MadAction("Turn Around", new string[] { }));
    }

    public override void playAction(int actionIndex, List<string> pList) {
        nextB = GameObject.Find("DC").GetComponentInChildren<DialogBox>().nextButton;
        done = false;
        CharacterMoveScript cms = gameObject.GetComponent<CharacterMoveScript>();

        switch(actionIndex) {
            case 0:
                nextB.interactable = false;
                cms.enabled = true;
                // pList[0] must parse as a float, e.g. "1.5" moves 1.5 units along the facing.
                cms.MoveForward(float.Parse(pList[0]));
                break;
            case 1:
                transform.GetComponent<SpriteRenderer>().flipX = !transform.GetComponent<SpriteRenderer>().flipX;
                done = true;
                break;
            default:
                break;
        }
        ssc.onDetection = true;
    }

    public override void runSetupAction() {

    }

    public override bool runDetection(int detectionIndex) {
        CharacterMoveScript cms = gameObject.GetComponent<CharacterMoveScript>();

        switch(detectionIndex) {
            case 0:
                return !cms.isMoving();
            case 1:
                return done;
            default:
                return true;
        }
    }

    private void addCount() {
        Count += 1;
    }
}

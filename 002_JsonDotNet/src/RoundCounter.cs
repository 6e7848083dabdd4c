/*
 * Holds the round number shown on a TextMesh, read from that text at Start, which must hold a
 * plain integer. IncrementRound adds any amount, negatives included, and toggles actionComplete
 * around the change. SetRound overwrites the value without touching that flag.
 */
using UnityEngine;

public class RoundCounter : MonoBehaviour {

    public TextMesh currentRoundText;
    
    int currentRound;

    //to check whether an action is complete
    [HideInInspector]
    public bool actionComplete;

	// Use this for initialization
	void Start () {
		actionComplete = false;

        currentRound = System.Convert.ToInt32(currentRoundText.text);
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void IncrementRound(int amt = 1)
    {
        actionComplete = false;

        currentRound = currentRound + amt;
        currentRoundText.text = currentRound.ToString();

        actionComplete = true;
    }

    public void SetRound(int amt)
    {
      currentRound = amt;
      currentRoundText.text = currentRound.ToString();
    }
}

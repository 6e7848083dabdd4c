/*
 * Swaps one assigned UI Image between a speech sprite and a thought sprite when either public
 * method is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSpeakBubble : MonoBehaviour {
	public Image bubble;

	public Sprite speakBubble;
	public Sprite thoughtBubble;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SwitchToThought(){
		bubble.sprite = thoughtBubble;
	}

	public void SwitchToSpeach(){
		bubble.sprite = speakBubble;
	}
}

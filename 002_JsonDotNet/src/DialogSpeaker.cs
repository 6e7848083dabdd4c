/*
 * Sets the speaker portrait's head sprite. It uses the character's own head, or a head looked up
 * by name when that is null, or the dizzy sprite when there is no character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DialogSpeaker : UnityEngine.MonoBehaviour {
	public UnityEngine.UI.Image headBorder;
	public UnityEngine.UI.Image hairBorder;
	public UnityEngine.UI.Image head;
	public UnityEngine.UI.Image face;
	public UnityEngine.UI.Image hair;
	public Sprite dizzy;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetHead(NPCPD character) {
		if(character != null) {
			head.sprite = character.speakerHead;
			//if the head is null get it from a list
			if(character.speakerHead == null) {
				foreach(ResourceLibrary.Image image in GameControl.instance.resources.heads) {
					// Compares with the name cut at its last "(", so "Bob(Clone)" looks up "Bob";
					// if several entries match, the last one wins.
					if(image.name == (character.name.Contains("(") ? character.name.Remove(character.name.LastIndexOf("(")) : character.name)) {
						head.sprite = image.sprite;
					}
				}

			}
		} else {
			head.sprite = dizzy;
		}
	}
}

/*
 * Plays the ding, the buzz or a named custom clip on the required AudioSource. A DelayedCallback
 * coroutine sets actionComplete once the expected time has passed, and StopAllRoutines cancels a
 * pending one. The coroutine is started by name because only coroutines started with a string can
 * be stopped by that string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This is the part of the sound box sticker that holds the clips and which clip is playing
//It also has an invisible timer that tells the sticker when it's finished playing the sound
[RequireComponent(typeof (AudioSource))]
public class SoundBox : MonoBehaviour {
	
	//this bool is how we determine if a sound is finished playing
	public bool actionComplete = false;
	public AudioClip soundDing;
	public AudioClip soundBuzz;

	public AudioClip currentPlaying;
	public AudioClip soundClick;
	public AudioClip themeSong;

	public void PlayClick() {
		GetComponent<AudioSource>().PlayOneShot(soundClick);
	}

	public void PlayThemeSong() {
		GetComponent<AudioSource>().clip = themeSong;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
	}


	public void PlayDing() {
		actionComplete = false;
		StopAllRoutines();
		GetComponent<AudioSource>().PlayOneShot(soundDing);
		StartCoroutine("DelayedCallback", 1.0f);
	}
	public void PlayBuzz() {
		actionComplete = false;
		StopAllRoutines();
		GetComponent<AudioSource>().PlayOneShot(soundBuzz);
		StartCoroutine("DelayedCallback", 1.0f);
	}

	//take string and turns it into sound
	public void PlaySound(string nam, bool wait = false, bool loop = false) {
		// Without wait the action counts as done at once. With wait the flag stays false until the
		// clip's length has passed, for example 3.5 seconds for a 3.5 second clip.
		if(!wait) {
			actionComplete = true;
		}
		else {
			actionComplete = false;
		}

			if(AllSceneProps.CustomSounds.ContainsKey(nam)) {
				currentPlaying = AllSceneProps.CustomSounds[nam];

				if(wait) {
					StopAllRoutines();
					StartCoroutine("DelayedCallback", currentPlaying.length);
				}
			
				GetComponent<AudioSource>().loop = loop;

				// One-shot playback ignores the loop setting, so a looping clip is assigned to the
				// source and played there instead.
				if(!loop) {
					GetComponent<AudioSource>().PlayOneShot(currentPlaying);
				}
				else {
					GetComponent<AudioSource>().clip = currentPlaying;
					GetComponent<AudioSource>().Play();

				}
			}
	}
	
	//time this action is completed
	private IEnumerator DelayedCallback(float time) {
		yield return new WaitForSeconds(time);
		actionComplete = true;
	}
	
	//what happens when someone stops this action by pressing the stop button
	public void StopAllRoutines() {
		StopCoroutine("DelayedCallback");
	}
}

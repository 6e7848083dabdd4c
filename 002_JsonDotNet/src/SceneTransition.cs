/*
 * Runs overlay transitions as coroutines. Show covers the screen, waits fadeTime, then runs the
 * callback and leaves the overlay on. ShowMessageAndHide shows a message for messageTime, then
 * hides the overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour {

	public delegate void ShowCallbackDelegate();

	public GameObject overlay;
	public Text messageText;
	public float fadeTime = 0.5f;
	public float messageTime = 1.5f;

	public void Show (ShowCallbackDelegate callback) {
		// Stopping first cancels any pending callback or hide from an earlier call.
		StopAllCoroutines();
		StartCoroutine(ShowRoutine(callback));
	}

	public void ShowMessageAndHide (string message) {
		StopAllCoroutines();
		StartCoroutine(HideRoutine(message));
	}

	IEnumerator ShowRoutine (ShowCallbackDelegate callback) {
		overlay.SetActive(true);
		messageText.text = string.Empty;
		yield return new WaitForSeconds(fadeTime);
		callback();
	}

	IEnumerator HideRoutine (string message) {
		overlay.SetActive(true);
		messageText.text = message == null || message == "None" ? string.Empty : message;
		yield return new WaitForSeconds(messageTime);
		overlay.SetActive(false);
	}
}

/*
 * A one-shot confirmation dialog. Call showIt with a name and a callback before either button is
 * hit; yes passes the stored name to the callback, and both buttons destroy the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ConfirmPanelControl : MonoBehaviour {
    public Text confirmText;
    public string variableString;

    public ConfirmDelete myConfirmDelete;

    public delegate void ConfirmDelete(String val);

	public void showIt(string withName, ConfirmDelete withDelegate)
	{
        myConfirmDelete = withDelegate;
        variableString = withName;
		// The name is shown between quotes in the prompt.
		confirmText.text = "Are you sure you want to delete \"" + variableString + "\"?";
	}

    public void noHit()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
    public void yesHit()
    {
        myConfirmDelete(variableString);
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}

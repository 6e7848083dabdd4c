/*
 * Each frame reads this object's InputField text and keeps it in prevStr when it differs from the
 * last value.
 */
using UnityEngine;
using UnityEngine.UI;

public class IfValueInput : MonoBehaviour {

	private string prevStr;

	// Use this for initialization
	void Start () {
		prevStr = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		string str =  GetComponent<InputField>().text;
		if(str != prevStr) {
			prevStr = str;
		}
	}
}

/*
 * Each frame this object's Image is tinted with the stored RGB values, and its child Text is
 * coloured black or white for contrast. The setters store one minus their argument, so a slider at
 * 0 gives full intensity and a slider at 1 gives none.
 */
using UnityEngine;
using UnityEngine.UI;

//This is the script for the sample, showcasing how to capture the HUE and Box output.
public class ColorGrabber : MonoBehaviour
{
	public GameObject grabbedFrom;
	public float red;
	public float blue;
	public float green;
	private Color col;

	void Start()
	{
		red = 1.0f;
		blue = 1.0f;
		green = 1.0f;
	}

	void Update(){
		//Update our Color value from our variables.
		col = new Color(red, green, blue, 1);

		//Set our default color for the Box Text.
		Color invColor = new Color(1, 1, 1, 1);

		//check if our color average is greater than 50 percent, and if so switch our text to black!

		if (((col.r + col.g+ col.b) / 3) > 0.5f) {
			// Example: red 0.8, green 0.6 and blue 0.4 average 0.6, which is above 0.5, so the
			// text turns black.
			invColor = new Color(0, 0, 0, 1);
		}

		//Assign our main backboard to the color grabbed from the Picker.
		gameObject.GetComponent<Image>().color = col;
		transform.Find("Text").GetComponent<Text>().color = invColor;
	}

	public void SetRed(float f){
		red = 1.0f-f;
	}

	public void SetBlue(float f){
		blue = 1.0f-f;
	}

	public void SetGreen(float f){
		green = 1.0f-f;
	}
}

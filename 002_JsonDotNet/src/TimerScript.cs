/*
 * Counts down from the time given to start. When displayed is set, it also shows the time as mm:ss
 * text and as a shrinking bar. isStart is true while counting and is the value TimerPD polls.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour
{
	// TimeLimit inputs
	public int second;
	public int minute;
	public float barLengthScale;
	private float timeLeft; //In seconds
	private int totalTime; //In seconds
	
	[HideInInspector]
	public bool isStart;
	public bool displayed;
	// For display
	protected GUIText textbox;
	protected GameObject bar;
	protected GameObject margin;
	float initXPos;

	// Use this for initialization
	void Start ()
	{
		isStart = false;
		if (displayed) {
			bar = transform.Find ("BarBody").Find ("Bar").gameObject;
			textbox = transform.Find ("BarBody").Find ("TextBox").GetComponent<GUIText> ();
			margin = transform.Find ("Margin").gameObject;
			bar.transform.localScale = new Vector3 (barLengthScale, bar.transform.localScale.y, bar.transform.localScale.z);
			initXPos = bar.transform.position.x;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
			
		if (!isStart)
			return;
		int min = (int)timeLeft / 60;
		// For timeLeft 75.4, min is 1 and sec is 15, shown as 01:15. Counting stops once the whole
		// seconds reach 0.
		int sec = (int)timeLeft - min * 60;
		if (min == 0 && sec == 0)
			isStart = false;
		string minText = (min >= 10 ? min + string.Empty : "0" + min);
		string secText = (sec >= 10 ? sec + string.Empty : "0" + sec);
		if (displayed) {
			textbox.text = minText + ":" + secText;
			// The bar length follows the whole seconds left over the starting total, and the bar
			// is shifted left by half the lost length so it shrinks toward its left end. With
			// length 4, total 10 and 5 seconds left, the bar is 2 long and moved 1 to the left.
			float newLength = barLengthScale * ((int)timeLeft / (float)totalTime);
			bar.transform.localScale = new Vector3 (newLength, bar.transform.localScale.y, bar.transform.localScale.z);
			bar.transform.position = new Vector3(initXPos - (barLengthScale - newLength) / 2, bar.transform.position.y, bar.transform.position.z);
		}
		timeLeft = timeLeft - Time.deltaTime;
		
		if ((int)timeLeft < 0)
			isStart = false;
	}
	
	public void start (float totalsec)
	{
		if (displayed) {
			bar.GetComponent<Renderer> ().enabled = true;
			margin.GetComponent<Renderer> ().enabled = true;
			textbox.enabled = true;
		}
		isStart = true;
		timeLeft = totalsec;
		totalTime = (int)timeLeft;
	}
}

/*
 * Shows the two math panels in place of the param panel while the list box reads "Math", and swaps
 * back otherwise; panelUp records the current mode so SetActive runs only when the mode changes,
 * not every frame.
 */
using UnityEngine;

public class MathFormatter : MonoBehaviour {

    public ListBox objectLB;
    public GameObject mathc1;
    public GameObject mathc2;
    public GameObject param;

    private bool panelUp;

	// Use this for initialization
	void Start () {
        panelUp = false;
        mathc1.SetActive(false);
        mathc2.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	    if(!panelUp && objectLB.valueString == "Math") {
            mathc1.SetActive(true);
            mathc2.SetActive(true);
            param.SetActive(false);
            panelUp = true;
        }

        if(panelUp && objectLB.valueString != "Math") {
            mathc1.SetActive(false);
            mathc2.SetActive(false);
            param.SetActive(true);
            panelUp = false;
        }
	}

}

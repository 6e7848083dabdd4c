/*
 * Animates an Image's fillAmount up to full or back down to its value at Start, at fillRate per
 * second. Fill and UnFill each cancel the other, and Update clamps to the target once it is
 * reached or passed, then stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaximizeViaFill : MonoBehaviour {

    public float fillRate;

    private bool fill;
    private bool unfill;

    private float startFillAmt;

    //Fills one of these bad boys
    public Image fillImage;

	// Use this for initialization
	void Start () {
        startFillAmt = fillImage.fillAmount;
	}
	
	// Update is called once per frame
	void Update () {

        if(fill)
        {
            if(fillImage.fillAmount < 1)
            {
                fillImage.fillAmount += fillRate * Time.deltaTime;
            }
            else
            {
                fillImage.fillAmount = 1;
                fill = false;
            }
        }

        if(unfill)
        {
            if(fillImage.fillAmount > startFillAmt)
            {
                fillImage.fillAmount -= fillRate * Time.deltaTime;
            }
            else
            {
                fillImage.fillAmount = startFillAmt;
                unfill = false;
            }
        }
	}

    public void Fill()
    {
        fill = true;
        unfill = false;
        // The image is enabled on fill; UnFill leaves it enabled.
        fillImage.enabled = true;
    }

    public void UnFill()
    {
        unfill = true;
        fill = false;
    }

}

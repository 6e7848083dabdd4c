/*
 * Rolls a two-digit display. RandomizeNumber starts a coroutine that picks a new integer every
 * frame for runtime seconds and shows its digits on the two TextMeshes. actionComplete goes false
 * at the start and true at the end, and rand is left holding the last number shown.
 */
using System.Collections;
using UnityEngine;

public class RNG : MonoBehaviour
{

    public TextMesh leftText;
    public TextMesh rightText;

    //current number stored.
    public int rand;
    int randMin;
    int randMax;

    //to check whether an action is complete
    [HideInInspector]
    public bool actionComplete;

    // Use this for initialization
    void Start()
    {
        actionComplete = false;
    }

    // Update is called once per frame
    void Update()
    {

    }


    //Main functionality.
    public void RandomizeNumber(int min = 0, int max = 100, float runtime = 2.3f)
    {
        randMin = min;
        randMax = max;
        StartCoroutine(CycleNum(runtime));
    }

    private IEnumerator CycleNum(float runtime)
    {
        actionComplete = false;

        float endTime = Time.time + runtime;

        while (Time.time < endTime)
        {
            // The int overload excludes max, so the default range of 0 to 100 yields 0 to 99.
            rand = Random.Range(randMin, randMax);

            // 47 shows "4" and "7", 5 shows "0" and "5", and 123 would show "1" and "23".
            if (rand > 9)
            {
                leftText.text = rand.ToString().Substring(0, 1);
                rightText.text = rand.ToString().Substring(1);
            }
            else
            {
                leftText.text = (0).ToString();
                rightText.text = rand.ToString().Substring(0);
            }
            yield return null;
        }

        actionComplete = true;
    }
}

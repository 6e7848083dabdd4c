/*
 * Draws a random integer on request and raises actionComplete once the draw is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandNum : MonoBehaviour {

    int randomNum;

    int randMin, randMax;
    [HideInInspector]
    public bool actionComplete;

    void Start() {
        actionComplete = false;
    }

    void Update()
    {
        
    }

    public void GetRand(int min = 0, int max = 100)
    {
        actionComplete = false;
        randMin = min;
        randMax = max;
        // The integer Random.Range excludes max, so the defaults give 0 to 99. The flag is set in
        // the same call, so it is already true when GetRand returns.
        randomNum = Random.Range(randMin, randMax);
        actionComplete = true;
    }
}

using UnityEngine;

/// <summary>
/// Adds crisis flags in a row, up to ten. The first call shows flagPrefab itself as flag one. Each
/// later call clones the latest flag 0.22 units to its right, parents the clone to the shelf and
/// copies its scale.
/// </summary>
public class CrisisShelf : MonoBehaviour {

    public GameObject flagPrefab;
    protected int crisisCounter;
    Transform latestFlagTrans;

    //to check whether an action is complete
    [HideInInspector]
    public bool actionComplete;

    // Use this for initialization
    void Start () {
        actionComplete = false;

        crisisCounter = 0;
	}
	

	// Update is called once per frame
	void Update () {
	
	}

    public void AddFlag()
    {
        actionComplete = false;

        // At ten flags the call returns after clearing actionComplete, so detection stays false
        // from then on.
        if (crisisCounter == 10) return;

        if (latestFlagTrans == null)
        {
            flagPrefab.SetActive(true);
            latestFlagTrans = flagPrefab.transform;
            crisisCounter = 1;
        }
        else
        {
            GameObject g = Instantiate(flagPrefab, new Vector3(latestFlagTrans.position.x + 0.22f, latestFlagTrans.position.y, latestFlagTrans.position.z), latestFlagTrans.transform.rotation) as GameObject;
            g.transform.parent = gameObject.transform;
            g.transform.localScale = latestFlagTrans.localScale;
            latestFlagTrans = g.transform;
            crisisCounter = crisisCounter + 1;
        }

        actionComplete = true;
    }
}

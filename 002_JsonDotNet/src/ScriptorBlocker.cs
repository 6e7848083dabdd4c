/*
 * While this object is enabled GameControl.canMakeLines is false; disabling it sets that flag back
 * to true.
 */
using UnityEngine;

public class ScriptorBlocker : MonoBehaviour
{
    // block clicking of objects in camera

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable(){
        GameControl.canMakeLines = false;
    }

    void OnDisable(){
        GameControl.canMakeLines = true;
    }
}

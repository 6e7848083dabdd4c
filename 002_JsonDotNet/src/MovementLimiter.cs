/*
 * Its lifecycle methods and isTyping have empty bodies, so attaching it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovementLimiter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //This class should be attached to text fields.
    public void isTyping()
    {
    }
}

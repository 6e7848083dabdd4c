/*
 * Holds a display name and a head sprite set in the inspector.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    public string playerName;
    public Sprite headTexture;
	
}

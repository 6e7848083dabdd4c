/*
 * Holds an NPC's head sprite as an inspector-set field.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPC : MonoBehaviour {
    public Sprite headTexture;
}

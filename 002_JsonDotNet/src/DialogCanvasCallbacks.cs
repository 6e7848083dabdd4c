/*
 * Empty component that DialogCanvas fetches from its own GameObject.
 */
using UnityEngine;

public class DialogCanvasCallbacks : MonoBehaviour {
}

/*
 * Holds a default and a hand cursor texture and a hover flag.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour {

	public Texture2D defaultTexture;
	public Texture2D handTexture;
	public bool isDefault = true;

}

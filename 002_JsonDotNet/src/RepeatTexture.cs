/*
 * Tiles this renderer's material along X every frame in proportion to the object's length. The
 * length is the x scale when there is no Line, or otherwise the 2D distance from the line's source
 * to its target object, or to targetPos when no target is set.
 */
using UnityEngine;

public class RepeatTexture : MonoBehaviour 
{
 	public float repeatRate;
	Material mat;

	Line lineR;
	
	// Use this for initialization
	void Start () 
	{
		// Renderer.material gives this renderer its own material instance, so changing the tiling
		// affects only this object.
		mat = transform.GetComponent<Renderer>().material;
		lineR = transform.GetComponent<Line>();
	}
	// Update is called once per frame
	void Update () 
	{
		if (lineR == null) {
			// An x scale of 4 with repeatRate 0.5 tiles the texture twice.
			mat.mainTextureScale = new Vector2 (transform.localScale.x * repeatRate, 1);
		} else {
			float scale = 1;
			if (lineR.target != null) {
				scale = Vector2.Distance (VectorUtilities.XY (lineR.target.transform.position), VectorUtilities.XY (lineR.source.transform.position));
			} else {
				scale = Vector2.Distance (lineR.targetPos, VectorUtilities.XY (lineR.source.transform.position));
			}
			mat.mainTextureScale = new Vector2 (scale * repeatRate, 1);
		}
	}
}

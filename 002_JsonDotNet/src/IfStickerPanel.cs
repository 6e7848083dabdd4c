/*
 * Looks up four child objects by name at start and exposes them as public fields; each named child
 * must exist, or the .gameObject access fails.
 */
using UnityEngine;

public class IfStickerPanel : MonoBehaviour {

	public GameObject owner;
	public GameObject sym;
	public GameObject vari;
	public GameObject val;

	// Use this for initialization
	void Start () {
		owner = transform.Find("Owner").gameObject;
		sym = transform.Find("sym").gameObject;
		val = transform.Find("value").gameObject;
		vari = transform.Find("var").gameObject;
	}
}

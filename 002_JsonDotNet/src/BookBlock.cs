/*
 * On mouse release, this block tells the furniture creator which furniture to load, using the
 * block's own name with any AreaCube_ prefix removed.
 */
using UnityEngine;

public class BookBlock : MonoBehaviour 
{
	private FurnitureCreator fc;

	void Start()
	{
		fc = GameObject.Find("FurnitureCreator").GetComponent<FurnitureCreator>();
	}

	void OnMouseUp()
	{
		fc.nextFurn = name.StartsWith("AreaCube_")? name.Substring(9) : name;
	}
}

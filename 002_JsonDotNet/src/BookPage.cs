/*
 * Serializable pair of left and right page objects, set through the constructor.
 */
using UnityEngine;

[System.Serializable]
public class BookPage
{
	public GameObject left;
	public GameObject right;

	public BookPage(GameObject l, GameObject r)
	{
		left = l;
		right = r;
	}
}

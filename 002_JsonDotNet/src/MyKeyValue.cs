/*
 * Serializable pair of an int key and a Transform array copied from a list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MyKeyValue
{
	public int key;
	public Transform[] value;

	public MyKeyValue(int k, List<Transform> v)
	{
		key = k;
		value = v.ToArray();
	}
}

/*
 * Empty component whose Start and Update methods do nothing.
 */
using UnityEngine;

[System.Serializable]
public class SomeValues : MonoBehaviour
{
	void  Start (){}
	void  Update (){}
}

/*
 * Holds two public integers for other components or the Inspector.
 */
using UnityEngine;

public class SomeOtherValues : MonoBehaviour
{
    public int integer;
    public int score;
}

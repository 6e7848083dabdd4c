/*
 * Declares a callback type taking nothing and returning nothing.
 */
using UnityEngine;

public delegate void ReachTargetCallback ();

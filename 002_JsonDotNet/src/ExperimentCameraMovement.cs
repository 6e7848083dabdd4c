/*
 * Holds one public flag, isInExperiment, for other components to read.
 */
using UnityEngine;

public class ExperimentCameraMovement : MonoBehaviour {

	public bool isInExperiment;
}

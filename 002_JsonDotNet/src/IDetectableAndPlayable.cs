using UnityEngine;
using System.Collections.Generic;

/*
 * This interface must be implemented on all script parts that are to be detectable and playable.
*/
public interface IDetectableAndPlayable {

	//play the [actionNumber]th action with these params
	void playAction (int actionIndex, List<string> pList);

	//check the [detectionNumber]th detection with these params
	bool runDetection (int detectionIndex);

	//get the variables of this component
	Dictionary<string,string> getVariables ();
}

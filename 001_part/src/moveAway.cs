/*
 * On enable, sets the object's z to 585 when editing outside play mode, else 0.
 */
using UnityEngine;

[System.Serializable]
public class moveAway : MonoBehaviour
{
	void  OnEnable (){
		if(Application.isEditor && !Application.isPlaying){
			int StartZ = 585;
			// Vector3 is a struct, so reassign after editing.
			Vector3 tempPos = transform.position;
			tempPos.z = StartZ;
			transform.position = tempPos;
		} else {
			Vector3 tempPos = transform.position;
			tempPos.z = 0;
			transform.position = tempPos;
		}
	}
	void  Start (){}
	void  Update (){}
}

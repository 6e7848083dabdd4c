using UnityEngine;

[System.Serializable]
public class moveAway : MonoBehaviour
{
	void  OnEnable (){
		if(Application.isEditor && !Application.isPlaying){
			int StartZ = 585;
			Vector3 tempPos = transform.position;
			tempPos.z = StartZ;
			transform.position = tempPos;
		} else {
			int StartZOther = 0;
			Vector3 tempPosOther = transform.position;
			tempPosOther.z = StartZOther;
			transform.position = tempPosOther;
		}
	}
	void  Start (){}
	void  Update (){}
}

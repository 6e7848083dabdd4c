using UnityEngine;

public class CameraMovement : MonoBehaviour {
	public float smooth;
	private Transform player;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;
	
	
	// Use this for initialization
	void Start () {
		player=GameObject.FindGameObjectWithTag("Playerobj").transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		/*
		 * 左右移动是相机随主角移动
		 * 
		 * 上下移动是为了防止主角跳太高或跳出场景 而需要相机随主角稍微移动
		 * 
		 * 这样做是因为我们在2d游戏中采用 平行投影 因此 不管我们如何移动相机 实际的画面效果 和固定相机是一样的.所以
		 * 采用修改相机来改变主角的位置
		 * 
		*/
		
		//本代码 查找主角的实时位置 的下的相机位置，然后根据主角实际位置与目标位置的差值进行此次的相机移动
		Vector3 point = GetComponent<Camera>().WorldToViewportPoint(player.position);
		float x=.5f;
		float y=.5f;
		if (Mathf.Abs(player.position.x-3)<0){
			x=point.x;
		}
		if (player.position.y-2.8f<0){
			y=point.y;
		}
		Vector3 delta = player.position-GetComponent<Camera>().ViewportToWorldPoint(new Vector3(x,y,point.z));
		Vector3 destination = transform.position+delta;
		transform.position=Vector3.SmoothDamp(transform.position,destination,ref velocity,dampTime);
	}
}

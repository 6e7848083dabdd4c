using UnityEngine;

public class HubBridgeScript : MonoBehaviour {
	public string scenelevel;
	private GameObject player;

	// Use this for initialization
	// 点击object 后 传入 当前物体X坐标 给焦点状态的player，player判断是否到达点击物体的x坐标，若到达，则执行回调函数
	void Start () {
		player = GameObject.Find("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey ("e")) {  // if e is pressed
			if (UtilityFunction.overlapPlayer(player.GetComponent<Collider2D>().bounds.min.x,player.GetComponent<Collider2D>().bounds.max.x,
			                                  this.GetComponent<Collider2D>().bounds.min.x,this.GetComponent<Collider2D>().bounds.max.x)){
				UtilityFunction.loadScene(scenelevel); 
			}
		}
	}

	void OnMouseDown () {
		GameObject.Find("Player").GetComponent<CharacterMoveScript>().moveToTarget(this.transform.position.x);
		GameObject.Find("Player").GetComponent<CharacterMoveScript>().addNewCallBack(new ReachTargetCallback(loadPsScene));
	}

	void loadPsScene(){
		print("mie");
		UtilityFunction.loadScene(scenelevel);
	}

}

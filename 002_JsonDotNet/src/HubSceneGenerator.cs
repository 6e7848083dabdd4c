/*
 * Tracks which unit-wide slice of the hub the player is nearest to and asks
 * HubSceneGeratorCallback to build a neighbouring slice once the player passes a slice's centre.
 * FixedUpdate derives unitNum from the player's x and, on horizontal input past the centre, raises
 * isGenerateNewUnit with a direction. Update consumes that request, generates one unit to the
 * right or left, and moves count by one. isNewUnitExist then blocks new generation until count
 * equals unitNum or input heads toward the player's side of count.
 */
using UnityEngine;

public class HubSceneGenerator : MonoBehaviour {

	private GameObject player;
	[HideInInspector]
	public float unitWidth=32f;
	/// <summary>
	/// Index of the slice nearest the player, rewritten every FixedUpdate.
	/// </summary>
	[HideInInspector]
	public int unitNum;
	/// <summary>
	/// Slice index the last generation advanced to, compared against unitNum.
	/// </summary>
	[HideInInspector]
	public int count;
	[HideInInspector]
	public bool generateRight=true;
	[HideInInspector]
	public bool isGenerateNewUnit;
	[HideInInspector]
	public bool isNewUnitExist;
	[HideInInspector]
	public bool isDestroyUnit;
	[HideInInspector]
	public bool isUnitDestoried;
	public GUIStyle style;
	private HubSceneGeratorCallback hubSceneGeratorCallback;
	private string applicationDatapath;
	private string backGroundPath;


	// Use this for initialization
	void Start () {
		player=GameObject.Find("Player").gameObject;
		hubSceneGeratorCallback=this.gameObject.GetComponent<HubSceneGeratorCallback>();
		applicationDatapath=Application.dataPath;
		backGroundPath=applicationDatapath+"/SolraVik/MadSci/Assets/GameWorld/Objects/SceneObjects/Hub/HubViewBackGround/Prefab/HubViewBackGround.prefab";
	
	}

	void OnGUI(){
	}

	// Update is called once per frame
	void Update () {
		// Keeps count within one of unitNum; for example, count 0 with unitNum 3 snaps count to 3.
		if(count-unitNum>1){
			count=unitNum;
		}
		if(unitNum-count>1){
			count=unitNum;
		}
		// Generation is skipped entirely when no HubSceneGeratorCallback is on this object.
		if (this.isGenerateNewUnit==true&& this.isNewUnitExist==false&&this.hubSceneGeratorCallback!=null){
			if(generateRight==true){
				// For unitNum 2 this places the new slice at 32*3 = 96; the callback uses only the
				// x.
				this.hubSceneGeratorCallback.generateNewUnit(new Vector3(unitWidth*(unitNum+1),1.25f,10));
				this.isGenerateNewUnit=false;
				count++;
			}
			if(generateRight==false){
				this.hubSceneGeratorCallback.generateNewUnit(new Vector3(unitWidth*(unitNum-1),1.25f,10));
				this.isGenerateNewUnit=false;
				count--;
			}
			this.isNewUnitExist=true;
		}

		// Back in step with the player, so the next generation is no longer blocked.
		if(count==unitNum){
			this.isNewUnitExist=false;
			this.isUnitDestoried=false;
		}
		else{
			// Horizontal input toward the player's side of count clears the block so Update may
			// generate again. That side is right when count is below unitNum and left when it is
			// above.
			if(Input.GetAxisRaw("Horizontal")>0&&count<unitNum){
				isNewUnitExist=false;
			}
			if(Input.GetAxisRaw("Horizontal")<0&&count>unitNum){
				isNewUnitExist=false;
			}
		}
	}

	void FixedUpdate(){
		if(player.transform.position.x>0){
			// Rounds to the nearest slice. With unitWidth 32, x = 40 gives (40+16)/32 = 1.75, cast
			// to 1, and x = -40 gives -1.75, truncated toward zero to -1.
			unitNum=(int)((player.transform.position.x+unitWidth*0.5f)/unitWidth);
		}
		else{
			unitNum=(int)((player.transform.position.x-unitWidth*0.5f)/unitWidth);
		}
		// unitWidth*unitNum is the centre of the current slice. A new request is raised only when
		// none is pending, because Update clears isGenerateNewUnit after generating.
		if(player.transform.position.x>unitWidth*unitNum&&Input.GetAxisRaw("Horizontal")>0&&this.isGenerateNewUnit==false){
			this.isGenerateNewUnit=true;
			this.generateRight=true;
			this.isDestroyUnit=true;
		}
		if(player.transform.position.x<unitWidth*unitNum&&Input.GetAxisRaw("Horizontal")<0&&this.isGenerateNewUnit==false){
			this.isGenerateNewUnit=true;
			this.generateRight=false;
			this.isDestroyUnit=true;
		}
	}
}

using UnityEngine;

public class SceneGenerator : MonoBehaviour {

	private GameObject player;

	private SceneGeneratorCallBack sceneGeneratorCallBack;

	// indicator of whether this gameobject has created a brand new scene unit
	[HideInInspector]
	public bool isGenerateNewUnit;

	//indicator of whether the new scene unit has been created
	[HideInInspector]
	public bool isNewUnitExist;

	//indicator of the number of the new scene unit, relative to the hub 
	[HideInInspector]
	public int unitNum;

	//indicator of the number of the scene unit that the player is currently located in
	[HideInInspector]
	public int count;

	//the type of the environment: mountain, beach, etc.
	public SceneUnit.EnvironmentType environmentType;

	//the size of the experiment unit.
	[HideInInspector]
	public float unitWidth = 16f;

	// indicator of whether the player has moved to the right
	[HideInInspector]
	public bool generateRight = true;

	//the name of the experiment
	[HideInInspector]
	public string experimentName = string.Empty;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
		isGenerateNewUnit = false;
		sceneGeneratorCallBack = this.gameObject.GetComponent<SceneGeneratorCallBack> ();

		//generate a new experiment for not beach
		if(experimentName != string.Empty) {
			sceneGeneratorCallBack.generateNewExperiment(new Vector3(unitWidth * unitNum, 1.25f, 10f), experimentName, generateRight);
		}
		else {
			sceneGeneratorCallBack.generateNewExperiment(new Vector3(unitWidth * unitNum, 1.25f, 10f), environmentType, generateRight);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// when there is a spike of number of the current scene unit, make sure it a normal integer, and never jump
		if (count - unitNum > 1) {
			count = unitNum;
		}
		if (unitNum - count > 1) {
			count = unitNum;
		}

		if (isGenerateNewUnit && !isNewUnitExist && sceneGeneratorCallBack != null) {
			if (generateRight) {
				if(unitNum % 2 == 0) {
					sceneGeneratorCallBack.generateNewTransition(new Vector3(unitWidth * (unitNum + 1), 1.25f, 10f), environmentType, true);
				}
				else {
					sceneGeneratorCallBack.generateNewExperiment(new Vector3(unitWidth * (unitNum + 1), 1.25f, 10f), environmentType, true);
				}
				isGenerateNewUnit = false;
				count ++;
			}

			if (!generateRight) {
				if(unitNum % 2 == 0) {
					sceneGeneratorCallBack.generateNewTransition(new Vector3(unitWidth * (unitNum - 1), 1.25f, 10f), environmentType, false);
				}
				else {
					sceneGeneratorCallBack.generateNewExperiment(new Vector3(unitWidth * (unitNum - 1), 1.25f, 10f), environmentType, false);
				}
				isGenerateNewUnit = false;
				count --;
			}
			isNewUnitExist = true;
		}
		// after the player has arrived the current scene unit, set isNewUnitExist To false so that the new scene unit can be created again.
		if (count == unitNum) {
			isNewUnitExist = false;
		}
		else {
			if(Input.GetAxisRaw ("Horizontal") > 0 && count < unitNum )
				isNewUnitExist = false;
			if(Input.GetAxisRaw ("Horizontal") < 0 && count > unitNum )
				isNewUnitExist = false;
		}
	}

	void FixedUpdate () {
		//calculate unit num, -8 ~ 8 -> 0. 8 ~ 24 -> 1....
		if (player.transform.position.x > 0) {
			unitNum = (int)((player.transform.position.x + unitWidth * 0.5f) / unitWidth);
		}
		else {
			unitNum = (int)((player.transform.position.x - unitWidth * 0.5f) / unitWidth);
		}

		//compare the player pos with the pos of the current scene unit sit in.
		if (player.transform.position.x > unitWidth * unitNum && Input.GetAxisRaw ("Horizontal") > 0 && !isGenerateNewUnit) {
			isGenerateNewUnit = true;
			generateRight = true;
		}
		if (player.transform.position.x < unitWidth * unitNum && Input.GetAxisRaw ("Horizontal") < 0 && !isGenerateNewUnit) {
			isGenerateNewUnit = true;
			generateRight = false;
		}
	}

}

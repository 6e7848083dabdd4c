/*
 * Prepares the scene pool on Start and, on request, places a scene unit looked up by name.
 * generateNewPS instantiates each of the unit's prefabs at the requested x, sets the unit's Poz
 * and appends it to the right or left end of the pool.
 */
using UnityEngine;

public class PSSceneGeneratorCallback : MonoBehaviour {
	[HideInInspector]
	public bool isGenerateNewUnit;
	[HideInInspector]
	public PSScenePool psScenePool;

	// Use this for initialization
	void Start() {
		initiatePSCircle();
	}
	
	// Update is called once per frame
	void Update () {


	}

	private void initiatePSCircle(){
		PSSceneReader.readPs();  //读取静态数据,读取静态数据，建立一个公共场景单位目录
		psScenePool=PSScenePool.getInstance(); //本身只实例化出一个列表，未装载场景单位
		// Clearing on every Start drops any units the shared pool already held, so each scene
		// begins with an empty pool.
		psScenePool.PSSceneUnitList.Clear();
	}

	public void generateNewTransition(Vector3 poz, bool generateRight){
	}
	
	//涉及集合和实例化
	public void generateNewPS(Vector3 poz,string psName,bool generateRight){
		// A position already in the pool is skipped, so repeated requests for the same poz create
		// nothing.
		if(psScenePool.isSceneUnitExist(poz)==false){
			SceneUnit ps=PSSceneUnitCatalog.getInstance().getSceneUnitByName(psName);
			//place静态数据列表里的游戏单位，生成新位置
			if(ps!=null){
				foreach(PrefabObject po in ps.ObjectList){
					po.instantiatePrefab(new Vector3(poz.x,0,0));
				}
			}
			// An unknown psName gives null, and then nothing is instantiated or pooled.
			if(ps==null){
				return;
			}
			ps.Poz=poz;
			if(generateRight==true){
				psScenePool.AddToRight(ps);
			}
			else{
				psScenePool.AddToLeft(ps);
			}
		}
	}
	
}

/*
 * Fills the personal-space catalog with two fixed units named PS1 and PS2. Each has a background,
 * a building, a bridge and an experiment board. readPs returns at once if the catalog already
 * holds units, so only the first call adds anything. Callers fetch the units by name through
 * getSceneUnitByName.
 */
using UnityEngine;

public class PSSceneReader {
	public static void readPs() {
		if(PSSceneUnitCatalog.getInstance().SceneUnitList.Count>0) return;
		//PS1
		PrefabObject psBgPo = new PrefabObject("PSBackGround", "Assets/Prefabs/GameWorld/PersonalSpace/PSBackGround.prefab",  new Vector3(0f, 1.25f, 10f));
		PrefabObject housePo = new PrefabObject("House", "Assets/Prefabs/GameWorld/PersonalSpace/House.prefab", new Vector3(3.5f, 2.5f, 5.0f));
		PrefabObject psBridgePo = new PrefabObject("PSBridge", "Assets/Prefabs/GameWorld/PersonalSpace/PSBridge.prefab", new Vector3(-6.141f, -1.3408f, 5.0f));
		PrefabObject boardPo = new PrefabObject("ExperimentBoard", "Assets/Prefabs/GameWorld/ExperimentsBoard.prefab", new Vector3(-1.5367f, -0.7092f, 5.0f));
		PSSceneUnit psSceneUnit1 = new PSSceneUnit();
		psSceneUnit1.add(psBgPo);
		psSceneUnit1.add(housePo);
		psSceneUnit1.add(psBridgePo);
		psSceneUnit1.add(boardPo);
		psSceneUnit1.SceneUnitName = "PS1";
		PSSceneUnitCatalog.getInstance().AddSceneUnit(psSceneUnit1);

		//PS2
		PrefabObject psBg2Po = new PrefabObject("PsBackGround2", "Assets/Prefabs/GameWorld/PersonalSpace/PsBackGround2.prefab",  new Vector3(0f, 1.25f, 10f));
		PrefabObject castlePo = new PrefabObject("Castle", "Assets/Prefabs/GameWorld/PersonalSpace/Castle.prefab", new Vector3(3.5f, 1.2909f, 5.0f));
		PSSceneUnit psSceneUnit2 = new PSSceneUnit();
		psSceneUnit2.add(psBg2Po);
		psSceneUnit2.add(castlePo);
		// The bridge and board are the same PrefabObject instances already added to PS1, not new
		// ones.
		psSceneUnit2.add(psBridgePo);
		psSceneUnit2.add(boardPo);
		psSceneUnit2.SceneUnitName = "PS2";
		PSSceneUnitCatalog.getInstance().AddSceneUnit(psSceneUnit2);
	}
}

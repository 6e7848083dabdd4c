/*
 * Builds a fixed set of experiment and transition scene units and registers them in their shared
 * catalogs. Only the first call adds anything, because readExperiment returns at once if the
 * experiment catalog already holds units. Each PrefabObject stores a prefab path and a position
 * relative to its unit. SceneGeneratorCallBack shifts that position by the unit's world x when it
 * places the unit. It picks an experiment unit at random from those of the requested type and
 * takes the first transition unit of that type.
 */
using UnityEngine;


public class ExperimentCircleReader {

	/// <summary>
	/// Initializes a new instance of the <see cref="ExperimentCircleReader"/> class.
	/// </summary>
	public ExperimentCircleReader() {
	}
	
	public static void readExperiment() {
		// Only the experiment catalog is checked. A repeat call still adds nothing, because the
		// experiment units are registered before the transition units.
		if (ExperimentSceneUnitCatalog.getInstance ().SceneUnitList.Count > 0) return;
		//ExperimentScene
		PrefabObject blueBgPo = new PrefabObject("blueBg", "Assets/Prefabs/GameWorld/ScenePool/BlueBackground.prefab", new Vector3(0f, 1.25f, 10f));
		// The backgrounds use y = 1.25 and z = 10, the same y and z that SceneGenerator passes as
		// unit positions. Only the x of that unit position is added when the unit is placed.
		PrefabObject bg2Po = new PrefabObject ("EmotionalContagionBg", "Assets/Prefabs/Scenario/Background/Background.prefab", new Vector3 (0f, 1.25f, 10f));
		PrefabObject framingBgPo = new PrefabObject ("FramingEffectBg", "Assets/Prefabs/Scenario/Background/FramingEffectBackground.prefab", new Vector3 (0f, 1.25f, 10f));
		PrefabObject counterPO = new PrefabObject ("Counter", "Assets/Prefabs/Scenario/SceneObjects/Counter.prefab", new Vector3 (4.156f, -1.14f, 2f));
		
		PrefabObject DarkGreenLinePo = new PrefabObject("DarkGreenLine_1", "Assets/Prefabs/GameWorld/ScenePool/DarkGreenLine_1.prefab", new Vector3(0f, -1.67f, 7.5f));

		//interact with the hub
		
		PrefabObject waterLinePo = new PrefabObject("WaterLine_1", "Assets/Prefabs/GameWorld/ScenePool/WaterLine_1.prefab", new Vector3(0f, 0.61f, 7f));
		
		
		PrefabObject greenLinePo = new PrefabObject("GreenLine_1", "Assets/Prefabs/GameWorld/ScenePool/GreenLine_1.prefab", new Vector3(0f, 2.94f, 8.5f));
		
		PrefabObject mountainPo = new PrefabObject("MountainLine_1", "Assets/Prefabs/GameWorld/ScenePool/MountainLine_1.prefab", new Vector3(-3.24f, -0.42f, 9.5f));
		
		PrefabObject grassPo = new PrefabObject("Grass", "Assets/Prefabs/GameWorld/ScenePool/Grass_1.prefab", new Vector3(0f, -1.91f, 6.5f));
		
		PrefabObject treeGroupPo = new PrefabObject("TreeGroup_1", "Assets/Prefabs/GameWorld/ScenePool/TreeGroup_1.prefab", new Vector3(5.01f, 0.5f, 7.6f));

		// TreeGroup_1 is used twice under different names, at x = 5.01 and x = -7, so the beach
		// transition shows it on both sides.
		PrefabObject treeGroupPo0 = new PrefabObject("TreeGroup_1_1", "Assets/Prefabs/GameWorld/ScenePool/TreeGroup_1.prefab", new Vector3(-7f, 0.5f, 7.6f));
		
		PrefabObject treeGroupPo1 = new PrefabObject("TreeGroup_2", "Assets/Prefabs/GameWorld/ScenePool/TreeGroup_2.prefab", new Vector3(-5.5f, 0.5f, 7.6f));
		
		PrefabObject treeGroupPo2 = new PrefabObject("TreeGroup_3", "Assets/Prefabs/GameWorld/ScenePool/TreeGroup_3.prefab", new Vector3(-4f, 0.5f, 7.6f));
		
		PrefabObject treeGroupPo3 = new PrefabObject("TreeGroup_4", "Assets/Prefabs/GameWorld/ScenePool/TreeGroup_4.prefab", new Vector3(6.82f, 0.5f, 7.6f));
		
		PrefabObject treeGroupPo3_1 = new PrefabObject("TreeGroup_4_1", "Assets/Prefabs/GameWorld/ScenePool/TreeGroup_4.prefab", new Vector3(-0.5f, 0.5f, 7.6f));
		
		PrefabObject treeGroupPo4 = new PrefabObject("TreeGroup_5", "Assets/Prefabs/GameWorld/ScenePool/TreeGroup_5.prefab", new Vector3(1.46f, 0.5f, 7.6f));
		
		PrefabObject cityTransitionBg = new PrefabObject ("CityTransitionBg", "Assets/Prefabs/GameWorld/ScenePool/CityTransitionBg.prefab", new Vector3 (0f, 1.25f, 10f));

		// EmotionalContagion and DecoyEffect hold the same two PrefabObject instances, so they
		// place identical objects. A water experiment is one of these two, chosen at random.
		ExperimentSceneUnit emotionalContagion = new ExperimentSceneUnit();
		emotionalContagion.SceneUnitEnvironmentType = SceneUnit.EnvironmentType.water;
		emotionalContagion.add (bg2Po);
		emotionalContagion.add (counterPO);
		emotionalContagion.SceneUnitName = "EmotionalContagion";
		ExperimentSceneUnitCatalog.getInstance ().AddSceneUnit (emotionalContagion);

		ExperimentSceneUnit decoyEffect = new ExperimentSceneUnit();
		decoyEffect.SceneUnitEnvironmentType = SceneUnit.EnvironmentType.water;
		decoyEffect.add (bg2Po);
		decoyEffect.add (counterPO);
		decoyEffect.SceneUnitName = "DecoyEffect";
		ExperimentSceneUnitCatalog.getInstance ().AddSceneUnit (decoyEffect);

		ExperimentSceneUnit framingEffect = new ExperimentSceneUnit();
		// This is the only city experiment unit, so a city request always places this one.
		framingEffect.SceneUnitEnvironmentType = SceneUnit.EnvironmentType.city;
		framingEffect.add (framingBgPo);
		framingEffect.SceneUnitName = "FramingEffect";
		ExperimentSceneUnitCatalog.getInstance ().AddSceneUnit (framingEffect);


		// This is the only water transition, and generateNewTransition takes the first unit of the
		// requested type, so water transitions always use it.
		TransitionSceneUnit beachTransition = new TransitionSceneUnit();
		beachTransition.add (blueBgPo);
		beachTransition.add (DarkGreenLinePo);
		beachTransition.add (waterLinePo);
		beachTransition.add (greenLinePo);
		beachTransition.add (mountainPo);
		beachTransition.add (grassPo);
		beachTransition.add (treeGroupPo);
		beachTransition.add (treeGroupPo0);
		beachTransition.add (treeGroupPo1);
		beachTransition.add (treeGroupPo2);
		beachTransition.add (treeGroupPo3);
		beachTransition.add (treeGroupPo3_1);
		beachTransition.add (treeGroupPo4);
		beachTransition.SceneUnitEnvironmentType = SceneUnit.EnvironmentType.water;
		

		
		TransitionSceneUnitCatalog.getInstance ().AddSceneUnit (beachTransition);


		// No unit of either kind is registered for forest or medieval, so lookups by those types
		// get an empty list.
		TransitionSceneUnit cityTransition = new TransitionSceneUnit ();
		cityTransition.add (cityTransitionBg);
		cityTransition.SceneUnitEnvironmentType = SceneUnit.EnvironmentType.city;
		TransitionSceneUnitCatalog.getInstance ().AddSceneUnit (cityTransition);
		
	}
	
}

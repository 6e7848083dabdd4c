/*
 * Static helpers and flags for saving and listing scenes. StartDocJSON copies the node dictionary,
 * custom variables, descriptor name and manipulator from IteratorUtilities.states into a new
 * SceneStates, then writes it with makeJson under the scene's name. CreateScene wraps GameObjects
 * as Furniture, and parseVariablesString reads a packed variable list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

using System;

public static class SceneSaveLoad {

    public static List<string> variableNames = new List<string>();


    // Temps

    public static bool loadDescription;
    public static bool loading;



    // Permanent
    public static bool dontLoadAssets;


    public static bool isSceneLoaded;
    public static bool isScriptLoaded;

	public static SceneSaveLoadInstance instance;

	public static StickerManager stickerManager;

	public static string sceneName;
	public static string scriptorSaveName;
	private static string descriptorFileName;


	public static bool loadSceneOnStart;
	public static bool setScriptorName;
	public static bool loadScriptOnStart;
	public static bool doneLoading;


	static void Start () {
		loading = false;
		scriptorSaveName = "None";
		loadSceneOnStart = false;
		doneLoading = false;
	}

    public static void StartDocJSON(MadScene scene, string folder = "Scriptor")
    {
		SceneStates state = new SceneStates(scene);
	
		state.dictNodes = IteratorUtilities.states.dictNodes;
		state.customVariables = IteratorUtilities.states.customVariables;
		state.descriptorName = IteratorUtilities.states.descriptorName;
		state.manipulator = IteratorUtilities.states.manipulator;
        state.makeJson(scene.name);


    }

    public static string[] LoadAllSceneNames() {
        // Directory.GetFiles returns the full path of every file in the folder, not bare scene
        // names.
        return LoadAllNamesInFolder(Application.streamingAssetsPath + "/Scriptor");
    }

    public static string[] LoadAllNamesInFolder(string path) {
        return Directory.GetFiles(path);
    }

    public static MadScene CreateScene(string name, List<GameObject> furnGo, Vector3 pos) {
        
        MadScene scene = new MadScene(name);
		scene.pos = pos;


        // uids follow list order starting at 0, so they depend on the order of furnGo.
        int uid = 0;
        foreach (var fgo in furnGo) {
            
            Furniture f = new Furniture(fgo);
			f.uid = uid;
            scene.AddFurniture(f);
            uid++;
        }

        
        return scene;

    }

    public static Dictionary<string, string> parseVariablesString(string vars) {

        var dict = new Dictionary<string, string>();

        // Expects name,value pairs separated by ':', so "a,1:b,2" gives a=1 and b=2. A repeated
        // name makes Add throw. A part without a comma, including an empty input, makes pair[1]
        // throw.
        string[] vs = vars.Split(':');
        foreach(var v in vs) {
            string[] pair = v.Split(',');
            dict.Add(pair[0], pair[1]);
        }
        return dict;
    }
        
    

}

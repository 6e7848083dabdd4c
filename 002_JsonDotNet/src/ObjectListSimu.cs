/*
 * Indexes a level for dropdown menus. loadSceneVariables walks the level's direct children and its
 * NPCPD and DetectableAndPlayable components, filling name maps, character names, per-object
 * variable names and per-owner action lists. Owners are keyed by reference name, taken from each
 * object's GenericObjectActions, so every direct child needs that component. StartUp resets all
 * collections for a new level, and Start does the same once.
 */
using UnityEngine;
using System.Collections.Generic;


//This script will be attached to a gameObject in the BookCanvas too, with the same name, that also has all the BookObjectLists attached to it
//That is the gui knows what passible names are available to it
//The login on those BookObjecList, will get the names 
//to get the skillssets to ask about
public class ObjectListSimu: MonoBehaviour
{

	//What other objects the mover can move.
	public List<string> charNameList;

	//Who has objects we can move
	public List<string> ownerList;

	public List<string> allObjects; 
	//Values for the dropdowns

	public Dictionary<string, string> IDNameToRefrenceName;
	/// <summary>
	/// Maps an owner's reference name to its actions, merged across all of its
	/// DetectableAndPlayable components without repeating an action name.
	/// </summary>
	public Dictionary<string, List<MadAction>> actionDict;
	/// <summary>
	/// Keyed by GameObject name rather than reference name; each value lists the variable names
	/// from getVariables.
	/// </summary>
	public Dictionary<string, List<string>> objParamDict; //paramName and extent of impact
	/// <summary>
	/// Keyed by reference name; the first NPCPD found for a name is the one kept.
	/// </summary>
	public Dictionary<string, NPCPD> speakingAssets;

	/// <summary>
	/// True after Start or StartUp, and false once loadSceneVariables has run.
	/// </summary>
	public bool hasntRun;

	public List<Sprite> heads;
	public Dictionary<string, Sprite> charHeadsDict;

	void Start()
	{
		hasntRun = true;
		charNameList = new List<string> ();
		ownerList = new List<string> ();
		IDNameToRefrenceName = new Dictionary<string, string> ();

		actionDict = new Dictionary<string, List<MadAction>> ();

		allObjects = new List<string> ();
		speakingAssets = new Dictionary<string, NPCPD> ();

		objParamDict = new Dictionary<string, List<string>> ();
		charHeadsDict = new Dictionary<string, Sprite> ();

	}

	//Should be called when the level is loaded!
	public void StartUp()
	{
		hasntRun = true;
		charNameList = new List<string> ();
		ownerList = new List<string> ();
		IDNameToRefrenceName = new Dictionary<string, string> ();
		
		actionDict = new Dictionary<string, List<MadAction>> ();
		
		allObjects = new List<string> ();
		speakingAssets = new Dictionary<string, NPCPD> ();
		
		objParamDict = new Dictionary<string, List<string>> ();
		charHeadsDict = new Dictionary<string, Sprite> ();
	}

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for a name that loadSceneVariables did
	/// not index.
	/// </summary>
	public string GetReferenceName(string IDname)
	{
		return IDNameToRefrenceName [IDname];
	}

	/// <summary>
	/// Performs a reverse lookup by position: it counts values up to the first match, then returns
	/// the key at the same position, which works because Keys and Values enumerate in matching
	/// order. With no match, i equals Count, no key position matches, and "none" is returned.
	/// </summary>
	public string GetIDName(string refrenceName)
	{
		int i = 0;
		foreach (string ref_name in IDNameToRefrenceName.Values) {
			if(ref_name == refrenceName){
				break;
			}
			i+=1;
		}
		int j = 0;
		foreach(string key in IDNameToRefrenceName.Keys)
		{
			if(j==i)
			{
				return key;
			}
			j+=1;
		}

		return "none";
	}

	public void loadSceneVariables(GameObject lev)
	{
		hasntRun = false;
		objParamDict.Clear ();
		charNameList.Clear ();
		speakingAssets.Clear ();
		// Collects only active NPCPD components, from the whole hierarchy including the level
		// root.
		NPCPD[] dpArray = lev.GetComponentsInChildren<NPCPD> ();
		
		allObjects.Clear ();
		IDNameToRefrenceName.Clear ();
		// Only direct children are indexed by name; if a child name repeats, the first child's
		// reference name is kept.
		for (int i=0; i<lev.transform.childCount; i++) {
			allObjects.Add(lev.transform.GetChild(i).name);
			if(!IDNameToRefrenceName.ContainsKey(lev.transform.GetChild(i).name))
				IDNameToRefrenceName.Add(lev.transform.GetChild(i).name, lev.transform.GetChild(i).GetComponent<GenericObjectActions>().refrenceName);
		}
		
		foreach (NPCPD p in dpArray) {
			charNameList.Add(p.name);
			// charNameList receives every NPCPD object name, duplicates included, while
			// speakingAssets keeps one entry per reference name.
			if(!speakingAssets.ContainsKey(p.GetComponent<GenericObjectActions>().refrenceName))
				speakingAssets.Add (p.GetComponent<GenericObjectActions>().refrenceName, p);
		}
		
		DetectableAndPlayable[] daparray = lev.GetComponentsInChildren<DetectableAndPlayable> ();
		objParamDict = new Dictionary<string, List<string>> ();
		actionDict.Clear ();

		foreach (DetectableAndPlayable dap in daparray) {

			// The component must sit on a direct child of the level, because only direct children
			// were indexed and GetReferenceName throws for any other name.
			string sOwner = this.GetReferenceName(dap.transform.name);
			List<MadAction> acts = new List<MadAction>();
			if(dap.actions!=null){
				foreach(MadAction act in dap.actions){
					acts.Add(act);
				}
			}

			Dictionary<string, ValueAndType> variables = dap.getVariables ();
			List<string> varNames = new List<string> ();
			foreach (string s in variables.Keys) {
				varNames.Add (s);
			}
			
			string sKey = string.Empty;
			sKey += dap.gameObject.name;
			// For each object name, only the first component's variables are kept.
			if (!objParamDict.ContainsKey (sKey)){
				objParamDict.Add (sKey, new List<string> (varNames));
			}
			if(!actionDict.ContainsKey(sOwner)){
				actionDict.Add(sOwner, acts);
			}else{
				//add acts to the list in Actiondict
				List<MadAction> possIntersect = actionDict[sOwner];
				// Actions are merged by name, and a name already in the owner's list is skipped.
				// For example, Open and Close followed by Open and Lock give Open, Close, Lock.
				foreach(MadAction act in acts)
				{	bool inList = false;
					foreach(MadAction exist in possIntersect){
						if(exist.name == act.name)
						{
							inList=true;
						}
					}
					if(!inList)
						possIntersect.Add(act);
				}
				actionDict[sOwner] = possIntersect;
			}
			// ownerList is not cleared in this method, so owners from earlier loads remain until
			// StartUp runs.
			if (!ownerList.Contains (sOwner)) {
				ownerList.Add(sOwner);
			}
		}
	}	
}

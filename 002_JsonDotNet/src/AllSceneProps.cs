/*
 * Loads prop assets from Resources once into static lists and name-keyed dictionaries, so scene
 * code can look up furniture, backgrounds, custom images, sounds and characters by name. init runs
 * the loaders in a fixed order: static furniture creates the furniture list and dictionary, action
 * furniture appends to them, and then backgrounds, images and sounds are loaded. init does not
 * load characters; SetCharacters must be called separately before any character lookup. Lookups
 * return a bool and hand the object back through an out parameter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class AllSceneProps
{
	/// <summary>
	/// Set by init once every loader has run; while it is true, later init calls do nothing,
	/// including storing a new character prefab.
	/// </summary>
	public static bool initialized = false;



	public static List<GameObject> AllFurnitureList;
	/// <summary>
	/// Static and action furniture share this dictionary, keyed by object name, so an action object
	/// whose name is already loaded as static furniture is skipped.
	/// </summary>
	static Dictionary<string, GameObject> AllFurnitureDict;


	static Dictionary<string, Texture> AllBackgrounds;
	public static Dictionary<string, Sprite> CustomImages;
	public static Dictionary<string, AudioClip> CustomSounds;    

	public static List<GameObject> AllCharacterList;
	public static Dictionary<string, GameObject> AllCharacterDict;
	private static GameObject characterPrefab;


  public static List<GameObject> GetAllFurnitureGameObjects()
  {
    return AllFurnitureList;
  }


	/// <summary>
	/// GameObject.Destroy takes effect after the current frame's update, so childCount and the
	/// child indices stay stable while this loop runs; children named "Math" or "SoundBox" are
	/// kept.
	/// </summary>
	public static void ClearAllChildren(GameObject par)
	{
		// backwards incrementing the child count counter fails to catch all, so forwards. Maybe unity deletes indexes in the background somehow?
		for (int i = 0; i < par.transform.childCount; i++) 
		{
			var c = par.transform.GetChild(i);

			if(c.name == "Math")
				continue;
			if(c.name == "SoundBox")
				continue;

			var g = c.gameObject;

			if(g != null)
			{
				GameObject.Destroy(g);
			}
			else
			{
				Debug.Log ("Unexpected null scene prop: " + c);
			}
		}
	}



	/// <summary>
	/// cp is stored as the character prefab only if none is set yet.
	/// </summary>
	public static void init(GameObject cp, Transform scene)
	{
		if(initialized == false)
		{
			if(characterPrefab == null)
				characterPrefab = cp;

			Object[] objArray;

			// Static furniture must load first because it creates the list and dictionary that
			// SetActionFurniture appends to without creating them.
			objArray = Resources.LoadAll("FunitureCreator/StaticFurniture");
			SetStaticFurniture(objArray);

      objArray = Resources.LoadAll("FunitureCreator/ActionFurniture");
			SetActionFurniture(objArray);

			objArray = Resources.LoadAll("FunitureCreator/Backgrounds");
			SetBackgrounds(objArray);

			objArray = Resources.LoadAll("FunitureCreator/CustomImages");
			SetCustomImages(objArray);

			objArray = Resources.LoadAll("Sounds");
      SetCustomSounds(objArray);

			initialized = true;
		}
	}


	/// <summary>
	/// Uses only loaded objects that have a SpriteRenderer; each is cloned, renamed from e.g.
	/// "Chair(Clone)" to "Chair", given a BoxCollider2D and an AdjustableObject, and deactivated,
	/// so the loaded asset itself is left unchanged.
	/// </summary>
	public static void SetStaticFurniture(Object[] initArray)
	{
		AllFurnitureList = new List<GameObject>();
		AllFurnitureDict = new Dictionary<string, GameObject>();
		for(int i = 0; i < initArray.Length; i++)
		{
			if(!AllFurnitureDict.ContainsKey(initArray[i].name))
			{
				var spr = ((GameObject)initArray[i]).GetComponent<SpriteRenderer>();
				if(spr != null)
				{
					GameObject go = (GameObject)GameObject.Instantiate(initArray[i]);
					go.name = go.name.Replace("(Clone)", string.Empty);
					go.AddComponent<BoxCollider2D>();
					go.AddComponent<AdjustableObject>();
					go.SetActive(false);



					AllFurnitureList.Add(go);
					string name1 = go.name;
					Debug.Log("Adding: " + name1);
					AllFurnitureDict.Add(name1, go);
				}
			}
		}
	}


	/// <summary>
	/// Stores and deactivates the loaded prefab objects themselves rather than clones; entries that
	/// are not GameObjects are skipped.
	/// </summary>
	public static void SetActionFurniture(Object[] initArray)
	{
		for(int i = 0; i < initArray.Length; i++)
		{
			if(!AllFurnitureDict.ContainsKey(initArray[i].name))
			{
				var go = initArray[i] as GameObject;
				if(go != null)
				{
					go.SetActive(false); // keep our version of this game object (the prefab) unactive so that any usage of it must be a clone

					AllFurnitureList.Add(go);
					string name = go.name.Replace("Clone",String.Empty);
					AllFurnitureDict.Add(name, go);
				}
			}
		}
	}

	/// <summary>
	/// Keeps only Textures from the array; Dictionary.Add throws if two of them share a name, and
	/// the same holds for the image and sound loaders below.
	/// </summary>
	public static void SetBackgrounds(Object[] initArray)
	{
		AllBackgrounds = new Dictionary<string, Texture>();
		foreach(var a in initArray)
		{
			var t = a as Texture;
			if(t != null)
			{
				AllBackgrounds.Add(t.name, t);
			}
		}
	}

	static void SetCustomImages(Object[] initArray)
	{
		CustomImages = new Dictionary<string, Sprite>();
		foreach(var a in initArray)
		{
			var t = a as Sprite;
			if(t != null)
			{
				CustomImages.Add(t.name, t);
			}
		}
	}

  public static void SetCustomSounds(Object[] initArray)
  {
    CustomSounds = new Dictionary<string, AudioClip>();
    foreach (var a in initArray)
    {
      var t = a as AudioClip;
      if (t != null)
      {
        CustomSounds.Add(t.name, t);
      }
    }
  }

	/// <summary>
	/// Replaces both character collections: the list keeps input order for index lookup, and the
	/// dictionary key drops "(Clone)", so "Hero(Clone)" is found as "Hero".
	/// </summary>
	public static void SetCharacters(List<GameObject> initArray)
	{
		AllCharacterList = new List<GameObject>();
		AllCharacterDict = new Dictionary<string, GameObject>();
    for (int i = 0; i < initArray.Count; i++)
		{
			var n = initArray[i];
			AllCharacterList.Add(n);
			AllCharacterDict.Add(n.name.Replace("(Clone)",string.Empty), n);
		}
	}



	/// <summary>
	/// On a miss this logs an error, unlike getCharacter, which fails silently.
	/// </summary>
	public static bool getFurniture(string name, out GameObject go)
	{
		if(AllFurnitureDict.ContainsKey(name))
		{
			go = AllFurnitureDict[name];
			return true;
		}
		else
		{
			Debug.LogError("failed to get furniture: " + name);
			go = null;
			return false;
		}
	} 

	public static bool getCharacter(string name, out GameObject go)
	{
    if (AllCharacterDict.ContainsKey(name))
		{
			go = AllCharacterDict[name];
			return true;
		}
		else
		{
			go = null;
			return false;
		}
	}

	/// <summary>
	/// Returns null once id reaches the count; e.g. with 3 characters, id 3 gives null.
	/// </summary>
	public static GameObject getCharactereByIndex(int id)
	{
		if(AllCharacterList.Count > id)
			return AllCharacterList[id];
		else
			return null;
	}

	/// <summary>
	/// Furniture is searched before characters, so a name present in both returns the furniture; a
	/// name found only as a character still logs the furniture miss as an error first.
	/// </summary>
	public static bool getFurnitureOrCharacter(string name, out GameObject go)
	{
		GameObject temp;
		if(getFurniture(name, out temp) == true)
		{
			go = temp;
			return true;
		}
		else if(getCharacter(name, out temp) == true)
		{
			go = temp;
			return true;
		}
		else
		{
			go = null;
			return false;
		}
	}

}

    /*
     * Keeps the project's resource catalogue in serialized lists: images, prefabs, head images,
     * scenarios and script and scene file names. Name-based lookups search images before prefabs
     * and return the first match. Sprites are handed out through grabSprite, which returns the
     * stored sprite once it is loaded and otherwise passes the entry to myLoadImageControl and
     * returns a blank placeholder. Head images live in their own list, and none of the name
     * lookups search it. GetScripts and GetScenes rebuild their lists from json files under
     * StreamingAssets.
     */
    using UnityEngine;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    public class ResourceLibrary : MonoBehaviour
    {
        /// <summary>
        /// grabSprite calls into this whenever an image has no loaded sprite, so it must be
        /// assigned before such an image is requested.
        /// </summary>
        public LoadImageControl myLoadImageControl = null;
        public LoadJSONControl myLoadJSONControl = null;

        //The data persists in the .asset file, 
        //The key to this is the [SerializeField] prefix
        //When you save the data in the inspector window of the editor, the data will persist
        [SerializeField]
        public List<Scenario> scenarios = new List<Scenario>();
        [SerializeField]
        public List<Image> images = new List<Image>();
        /// <summary>
        /// Private but serialized, so it is filled only through the prefab Add overload and read
        /// only inside this class.
        /// </summary>
        [SerializeField]
        private List<Prefab> prefabs = new List<Prefab>();

        [SerializeField]
        public List<string> scripts = new List<string>();
        [SerializeField]
        public List<string> scenes = new List<string>();
        [SerializeField]
        public List<Image> heads = new List<Image>();

        /* Confirm library has an id existing in it */
        public bool Has(string id)
        {
            // Images are checked before prefabs, and a name found in either counts.
            foreach (Image image in images)
            {
                if (image.name == id)
                    return (true);
            }
            foreach (Prefab prefab in prefabs)
            {
                if (prefab.name == id )
                    return(true);
            }

            return false;
        }

        /* Query library for image of given name */
        public Image GetImage(string name)
        {
            foreach (Image image in images)
            {
                if (image.name == name)
                {
                    return (image);
                }
            }
            return null;
        }

        
        /* Query library for sprite of given name */
        public Sprite GetSprite(string name)
        {
            foreach (Image image in images)
            {
                if (image.name == name)
                {
                    // May be the blank placeholder from grabSprite if the image has not loaded
                    // yet.
                    return grabSprite(image);
                }
            }

            return null;
        }

        public Sprite GetSpriteByPath(string path)
        {
          foreach (Image image in images)
          {
              // Matches on the stored file path rather than the name. The first image with that
              // path wins.
              if (image.path == path)
              {
                  return grabSprite(image);
              }
          }

          return null;
        }

        /* Confirm library has a background existing in it */
        public bool HasBackground(string id)
        {
            // Same test as Has, so a prefab with this name also counts as a background.
            return (Has(id));
        }

        /* Summary: Returns a list of Sprites the matches the given tag name.
        */
        public List<Sprite> GetSpriteList(string targetTag)
        {
            List<Sprite> spriteList = new List<Sprite>();

            foreach (Image image in images)
            {
                foreach (string tag in image.tags)
                {
                    if (tag == targetTag)
                    {
                        // Adds the stored sprite without going through grabSprite, so an entry
                        // that is not loaded yet contributes whatever its sprite field holds.
                        spriteList.Add(image.sprite);
                        // Stops after the first match, so an image with a repeated tag is added
                        // only once.
                        break;
                    }
                }
            }

            return spriteList;
        }

        /* Summary: Returns a List of strings containing object names that matches 
         * the given TargetTag.
         */
        //Slash separated tags 
        public List<string> GetStringList(string targetTag = "", string notTag = "")
        {
            List<string> stringList = new List<string>();

            // Slash-separated lists. For example, targetTag "Room/Dark" with notTag "Old" needs a
            // count of at least 2.
            string[] targetTags = targetTag.Split('/');
            string[] notTags = notTag.Split('/');

            int count = 0;
            foreach (Image image in images)
            {
                count = 0;
                foreach (string tag in image.tags)
                {
                    foreach (string iTag in targetTags)
                    {
                        if (tag == iTag)
                        {
                            count++;
                        }
                    }
                    foreach (string iTag in notTags)
                    {
                        if (tag == iTag)
                        {
                            count--;
                        }
                    }
                }
                // Each tag adds one per matching target and subtracts one per matching excluded
                // tag, and repeated tags count again. An item tagged Room, Dark and Old scores 1
                // and is left out. With both arguments empty, each array holds one empty string,
                // so an empty tag nets 0 and nothing passes the threshold of 1.
                if(count >= targetTags.Length)
                {
                    stringList.Add(image.name);
                }
            }

            // Prefabs are scored the same way and listed after every image.
            foreach (Prefab prefab in prefabs)
            {
                count = 0;
                foreach (string tag in prefab.tags)
                {
                    foreach (string iTag in targetTags)
                    {
                        if (tag == iTag)
                        {
                            count++;
                        }
                    }
                    foreach (string iTag in notTags)
                    {
                        if (tag == iTag)
                        {
                            count--;
                        }
                    }
                }
                if (count >= targetTags.Length)
                {
                    stringList.Add(prefab.name);
                }
            }

            return stringList;
        }

        /* Summary: Returns a copy of the list of all images in the library. 
         * Does not include heads! 
         */
        public List<Image> GetImageList()
        {
            List<Image> imageList = new List<Image>();

            foreach (Image image in images)
            {
                // The list is new, but it holds the same Image objects, so changing an entry
                // changes the library.
                imageList.Add(image);
            }

            return imageList;
        }

        /* Summary: Returns the Background sprite with the given name */
        public Sprite GetBackgroundSprite(string id)
        {
            foreach (Image image in images)
            {
                if (image.name == id)
                {
                    return grabSprite(image);
                }
            }
            // Logs and returns null when nothing matches. Prefab names are not searched here.
            Debug.LogError("[ResourceLibrary] Requested an unknown background: " + id);
            return null;
        }

        public bool HasScenario(string name)
        {
            foreach (Scenario scenario in scenarios)
            {
                if (scenario.name == name)
                    return (true);
            }

            return false;
        }

        public void AddScenario(string name, string path)
        {
            // Scenarios are unique by name. A second add with an existing name is ignored, even if
            // its path differs.
            if (!HasScenario(name))
            {
                Scenario scen = new Scenario();
                scen.name = name;
                scen.path = path;
                scenarios.Add(scen);
            }
        }

        /* Summary: Adds a new sprite/image to the library */
        public void Add(string id, Sprite sprite, string[] tags, string guid, string path)
        {
            Image image = new Image();
            image.name = id;
            image.tags = tags;
            image.sprite = sprite;
            image.guid = guid;
            image.path = path;
            // An entry with no sprite is marked as not loaded and online, which sends it through
            // the download branch of grabSprite on first use.
            image.imageLoaded = sprite != null;
            image.fromOnline = sprite == null;
            // Needs System.Linq for Contains on the array.
            if (tags.Contains("Heads"))
            {
                heads.Add(image);
            }
            else
                images.Add(image);
        }
        public void Add(string id, GameObject prefab, string[] tags, string guid)
        {
            Prefab pref = new Prefab();
            pref.name = id;
            pref.tags = tags;
            pref.prefab = prefab;
            pref.guid = guid;
            // Prefabs, scripts and scenes are appended without a duplicate check.
            prefabs.Add(pref);

        }

        public void AddScript(string filename)
        {
            scripts.Add(filename);
        }

        public void AddScene (string filename)
        {
            scenes.Add(filename);
        }

        public void Remove(string guid)
        {
            foreach (Image image in images)
            {
                if (image.guid == guid)
                {
                    images.Remove(image);
                    // Leaving the loop right after Remove keeps the foreach from continuing over a
                    // list it has just changed. Only the first image with the guid is removed, and
                    // heads are not searched.
                    break;
                }
            }
        }

        public void Clear()
        {
            images.Clear();
            prefabs.Clear();
            scenarios.Clear();
            scripts.Clear();
            scenes.Clear();
            heads.Clear();
        }

        /// <summary>
        /// Same as Clear, but keeps the prefab list.
        /// </summary>
        public void ClearAllButPrefabs()
        {
            images.Clear();
            scenarios.Clear();
            scripts.Clear();
            scenes.Clear();
            heads.Clear();
        }

        /// <summary>
        /// Keeps both prefabs and heads.
        /// </summary>
        public void ClearAllButPrefabsAndHeads()
        {
            images.Clear();
            scenarios.Clear();
            scripts.Clear();
            scenes.Clear();
        }

        public List<string> GetScripts()
        {
            // Returns the field itself, so the caller sees later Clear, AddScript or rescans of
            // the same list.
            scripts.Clear();
            DirectoryInfo dir = new DirectoryInfo(Application.streamingAssetsPath + "/Scriptor");
            FileInfo[] info = dir.GetFiles("*.json");
            foreach (FileInfo f in info)
            {
                // Stores only the bare file name, e.g. "intro.json" becomes "intro".
                scripts.Add(Path.GetFileNameWithoutExtension(f.Name));
            }

            return scripts;
        }

        public List<string> GetScenes()
        {
            scenes.Clear();
            // Same scan as GetScripts over the Scenes folder.
            DirectoryInfo dir = new DirectoryInfo(Application.streamingAssetsPath + "/Scenes");
            FileInfo[] info = dir.GetFiles("*.json");
            foreach (FileInfo f in info)
            {
                scenes.Add(Path.GetFileNameWithoutExtension(f.Name));
            }

            return scenes;
        }



        /* Summary: Returns a string containing all currently loaded Art IDs */
        public List<string> GetAllIDs()
        {
            List<string> list = new List<string>();
            foreach (Image image in images)
            {
                list.Add(image.name);
            }
            foreach (Prefab prefab in prefabs)
            {
                list.Add(prefab.name);
            }

            return list;
        }

        /* Summary: Takes an object's name and clones a copy of it from the ResourceLibrary */
        public GameObject CreateGameObject(string id)
        {
            // check images first.
            foreach (Image image in images)
            {
                // Images win over prefabs when both use the same name.
                if (image.name == id)
                {
                    GameObject gameObject = new GameObject();
                    gameObject.AddComponent<SpriteRenderer>();
                    gameObject.GetComponent<SpriteRenderer>().sprite = grabSprite(image);

                    // Added after the sprite is assigned, and gives the new object a 2D collider
                    // for clicks.
                    gameObject.AddComponent<BoxCollider2D>();

                    gameObject.name = id;

                    bool isCharacter = false;
                    foreach (string tag in image.tags)
                    {
                        if (tag == "Characters")
                        {
                            isCharacter = true;
                        }
                    }
                    // Images tagged "Characters" get the NPC and movement components added at
                    // runtime.
                    if (isCharacter)
                    {
                        NPCPD pd = gameObject.AddComponent<NPCPD>();
                        CharacterControlScript ccs = gameObject.AddComponent<CharacterControlScript>();
                        CharacterMoveScript cms = gameObject.AddComponent<CharacterMoveScript>();
                    }
                    return gameObject;
                }
            }

            // if not found in images, check prefabs.
            foreach (Prefab prefab in prefabs)
            {
                // The first prefab with this name decides the result: an instance renamed to the
                // id, or null with an error if its reference is empty.
                if (prefab.name == id)
                    if (prefab.prefab != null)
                    {
                        GameObject gameObject = GameObject.Instantiate(prefab.prefab);
                        gameObject.name = id;
                        return (gameObject);
                    }
                    else
                    {
                        Debug.LogError("Missing prefab: " + prefab.name + ". Try re-indexing resources.");
                        return (null);
                    }
            }

            Debug.LogError("[ResourceLibrary] Requested an unknown resource: " + id);
            return null;
        }
        
        // Summary: This method attempts to grab the sprite from a file only if there is no sprite here.
        //          If the sprite has yet to load, it will return a blank image.
        private Sprite grabSprite(Image fromImage)
        {
            // Both a sprite and the loaded flag are required, so a sprite given before loading is
            // still routed to the loader.
            if (fromImage.sprite != null && fromImage.imageLoaded)
            {
                // image exists, let's return it.
                return fromImage.sprite;
            }
            else
            {
                myLoadImageControl.downloadTexture(fromImage);
                // A 10 by 10 blank texture with a centered pivot stands in until the download
                // finishes. Its name is set to the image path.
                Texture2D blank = new Texture2D(10, 10, TextureFormat.DXT1, false);
                Sprite s = Sprite.Create(blank, new Rect(0, 0, 10, 10), new Vector2(.5f, .5f));
                s.name = fromImage.path;
                return s;
            }
        }

        //  Image - This class defines the parameters for a given sprite in the library

        [System.Serializable]
        public class Image
        {
            /// <summary>
            /// imageLoaded and fromOnline are set by Add from whether a sprite was supplied.
            /// grabSprite reads imageLoaded.
            /// </summary>
            public Sprite sprite;
            public string name = "unknown";
            public string[] tags;
            public string guid = "";
            public string path = "";
            public bool imageLoaded = false;

            public bool fromOnline = false;
        }

        [System.Serializable]
        public class Prefab
        {
            public GameObject prefab;
            public string name = "unknown";
            public string[] tags;
            public string guid = "";
        }

        [System.Serializable]
        public class Scenario
        {
            public string name = "unknown";
            public string path = "";
        }
    }

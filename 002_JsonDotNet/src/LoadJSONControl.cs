/*
 * Downloads scene scripts as JSON from the server's scriptor folder and works out which sprites
 * they need. preloadAllJSON fetches a starting script and, recursively, every script named in its
 * "nextScript" fields, and keeps the raw text by script name. buildPreloadList then reads each
 * stored script's scene background and furniture names into spritesToPreload, which
 * LoadImageControl uses to decide which images to download. Separately, loadJSONList crawls the
 * folder's HTML listing to collect every JSON path.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class LoadJSONControl: MonoBehaviour {
    public static string server_URL = "https://assets.example/game-assets/";

    private int outstandingStreams;
    public List<string> jsonPaths;
    /// <summary>
    /// Raw JSON text keyed by script name without the ".json" extension; it is created again by
    /// each preloadAllJSON call.
    /// </summary>
    private Dictionary<string, string> importantJSON;
    public List<string> spritesToPreload;


    /// <summary>
    /// Clears jsonPaths and starts an unawaited crawl; the list is complete when the logging in
    /// loadFolder fires.
    /// </summary>
    public void loadJSONList()
    {
        outstandingStreams = 0;

        if (jsonPaths == null)
            jsonPaths = new List<string>();
        else
            jsonPaths.Clear();

        GameControl.instance.StartCoroutine(loadFolder("scriptor/"));
    }

    public IEnumerator loadFolder(string myHierarchy)
    {
        outstandingStreams++;

        string thisURL = server_URL + myHierarchy;
        WWW data = new WWW(thisURL);
        yield return data;
        if (data != null)
        {
            string htmlCode = data.text;
            string[] split1 = Regex.Split(htmlCode, "<a href=\"");
            // The link parsing matches LoadImageControl.loadFolder: pieces from index 1 on are
            // examined, and links that are empty or start with '?' or '/' are skipped.
            for (int i = 1; i < split1.Length; i++)
            {
                string[] split2 = Regex.Split(split1[i], "\"");
                string thisFileName = split2[0];
                if (thisFileName.Length == 0 || thisFileName[0] == '?' || thisFileName[0] == '/')
                    continue; //This file doesn't correspond to a new folder or json
                if (thisFileName[thisFileName.Length - 1] == '/')
                    GameControl.instance.StartCoroutine(loadFolder(myHierarchy + thisFileName));
                else
                {
                    if (thisFileName.ToLower().EndsWith(".json"))
                        this.addJson(myHierarchy, thisFileName);
                }
            }
        }

        this.outstandingStreams--;
        // Subfolder crawls increment before their parent decrements, so zero here means that every
        // listing has been read.
        if (this.outstandingStreams == 0)
        {
            string test = "Scripts found online: ";
            for (int i = 0; i < jsonPaths.Count; i++)
                test += (jsonPaths[i] + ", ");
            Debug.Log(test);
        }
    }

    private void addJson(string myHierarchy, string thisFileName)
    {
        jsonPaths.Add(myHierarchy + thisFileName);
    }

    /// <summary>
    /// Returns null until preloadAllJSON has run, or when the name was not downloaded.
    /// </summary>
    public string grabThisJSON(string fileName)
    {
        if (importantJSON == null)
            return null;
        if (importantJSON.ContainsKey(fileName))
            return importantJSON[fileName];
        return null;
    }

    

    /// <summary>
    /// If neither the requested script nor any linked script loads, the scene's file name is
    /// switched to the default and that script is loaded instead.
    /// </summary>
    public IEnumerator preloadAllJSON(string fileName)
    { 
        importantJSON = new Dictionary<string, string>();
        yield return GameControl.instance.StartCoroutine(downloadThisAndChildren(fileName));

        //Fall back to the default script when nothing could be loaded
        if (importantJSON.Count == 0)
        {
            GameControl.instance.scriptorSceneControl.JsonFileName = "DecoyEffectScript";
            yield return GameControl.instance.StartCoroutine(downloadThisAndChildren("DecoyEffectScript"));
        }
    }

    public IEnumerator downloadThisAndChildren(string fileName)
    {
        // Each script is stored before its children are followed, so this check stops both
        // repeated downloads and endless loops between scripts.
        if (importantJSON.ContainsKey(fileName))
            yield break;

        WWW data = new WWW(server_URL + "scriptor/" + fileName + ".json");
        yield return data;
        // Failed requests are skipped and nothing is stored for them.
        if (data.error == null)
        {
            importantJSON.Add(fileName, data.text);
            string[] splitIt = Regex.Split(data.text, "\"nextScript\":");
            for (int i = 1; i < splitIt.Length; i++)
            {
                // In the text `"nextScript": "Intro2"`, the piece after the split starts with `
                // "Intro2"`, and splitting it on quotes gives ["", "Intro2", ...], so index 1 is
                // the name.
                string newScript = Regex.Split(splitIt[i], "\"")[1];
                // Each child is fully downloaded, along with its own children, before the next
                // link is followed, so the traversal is depth-first.
                yield return GameControl.instance.StartCoroutine(downloadThisAndChildren(newScript));
            }
        }
    }

    public IEnumerator buildPreloadList()
    {

        //iterate through each json doc and find all of the sprite names listed in Scene > background and every furniture obj
        //split at "(" to remove some overlap
        spritesToPreload = new List<string>();
        foreach (KeyValuePair<string, string> entry in importantJSON)
        {
            IteratorUtilities.states = Newtonsoft.Json.JsonConvert.DeserializeObject<SceneSavedStates>(entry.Value).ToSceneStates();
            // Yielding a non-coroutine object only waits one frame before the script is read.
            yield return IteratorUtilities.states;
            IteratorUtilities.scene = IteratorUtilities.states.scene;
            if (!spritesToPreload.Contains(IteratorUtilities.scene.background))
                spritesToPreload.Add(IteratorUtilities.scene.background);
            for (int i = 0; i < IteratorUtilities.scene.furniture.Count; i++)
            {
                // Cuts the name at its last "(", so "Chair(2)" becomes "Chair" and copies of the
                // same piece collapse to one sprite name.
                string nonrepeatableName = IteratorUtilities.scene.furniture[i].name.Substring(0, IteratorUtilities.scene.furniture[i].name.LastIndexOf("("));
                if (!spritesToPreload.Contains(nonrepeatableName))
                    spritesToPreload.Add(nonrepeatableName);
            }
        }
    }
}

using UnityEngine;
using SimpleJSON;

public struct ProjectInfo
{
    /// <summary>
    /// Path to the project
    /// </summary>
    public string pathName;
    /// <summary>
    /// Title of the project
    /// </summary>
    public string title;
    /// <summary>
    /// Date/time datatype as utc string
    /// </summary>
    public string lastEdit;
    /// <summary>
    /// Description of the project
    /// </summary>
    public string description;
    /// <summary>
    /// Name of Starting Scene
    /// </summary>
    public string initialSceneName;
    /// <summary>
    /// List of scenes in a project
    /// </summary>
    public System.Collections.Generic.List<SceneInfo> sceneList;
    /// <summary>
    /// Json of this project.
    /// </summary>
    public string jsonText;
    /// <summary>
    /// The project json.
    /// </summary>
    public JSONNode myJSON;

    /// <summary>
    /// Gets the thumbnail for the initial scene, if the initial scene even exists. Otherwise gets the first background in the first scene.
    /// </summary>
    /// <returns>The thumbnail.</returns>
    public string getThumbnail()
    {
        if(sceneList == null || sceneList.Count == 0)
        {
            return "Background9";
        }
        for (int i = 0; i < sceneList.Count; i++) {
            if(sceneList[i].title == initialSceneName)
            {
                return sceneList[i].thumbnail;
            }
        }
        return sceneList[0].thumbnail;
    }

    /// <summary>
    /// Sets the state of this whole object from JSON.
    /// </summary>
    public void setFromJSON()
    {
        if(myJSON == null)
        {
            return;
        }
        if (myJSON["title"] != null)
        {
            title = myJSON["title"];
        }
        if (myJSON["description"] != null)
        {
            description = myJSON["description"];
        }
        if (myJSON["initial_scene"] != null)
        {
            initialSceneName = myJSON["initial_scene"];
        }
        if (myJSON["last_edit"] != null)
        {
            lastEdit = myJSON["last_edit"];
        }
    }

    /// <summary>
    /// Recreates the JSON object, and then converts it to a string.
    /// </summary>
    /// <returns>The JSON.</returns>
    public string recreateJSON()
    {
        myJSON = new JSONClass();
        myJSON["title"] = title;
        myJSON["description"] = description;
        myJSON["initial_scene"] = initialSceneName;
        myJSON["last_edit"] = lastEdit;

        return (myJSON).ToString();
    }
}

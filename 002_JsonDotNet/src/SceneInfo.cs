using SimpleJSON;
using UnityEngine;

public struct SceneInfo
{
    /// <summary>
    /// Path to the scene
    /// </summary>
    public string pathName;
    /// <summary>
    /// Title of the scene
    /// </summary>
    public string title;
    /// <summary>
    /// Date and time of the last edit.
    /// </summary>
    public string lastEdit;
    /// <summary>
    /// The description of the scene
    /// </summary>
    public string description;
    /// <summary>
    /// The path of the thumbnail picture, which is set to the first background picture
    /// </summary>
    public string thumbnail;
    /// <summary>
    /// The json of this scene.
    /// </summary>
    public string jsonText;
    /// <summary>
    /// The scene json.
    /// </summary>
    public JSONNode myJSON;

    /// <summary>
	/// Sets the state of this whole object from JSON.
	/// </summary>
    public void setFromJSON()
    {
        if(myJSON == null)
        {
            return;
        }
        if(myJSON["scene"] != null && myJSON["scene"]["background"] != null)
        {
            thumbnail = myJSON["scene"]["background"];
        }
    }
}

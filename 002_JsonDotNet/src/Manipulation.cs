/*
 * Holds lists of strings keyed by character name, and can be built empty or deserialized by
 * Json.NET.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[System.Serializable]
public class Manipulation
{
    public Dictionary<string, List<string>> characterManipulations;

    public Manipulation()
    {
        this.characterManipulations = new Dictionary<string, List<string>>();
    }

    /// <summary>
    /// Json.NET uses this constructor and stores the given dictionary as it is.
    /// </summary>
    [JsonConstructor]
    public Manipulation(Dictionary<string, List<string>> dictNodes)
    {
        characterManipulations = dictNodes;
    }
}

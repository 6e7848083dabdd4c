/*
 * A serializable scene record with a name, position, id, background sprite name and a list of
 * furniture. SetVariables copies values from a table keyed by each furniture item's reference
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MadScene
{

    public string name;
    public Vector3 pos;
    public int uid;
    public string background;
    public List<Furniture> furniture;
    public MadScene(string nam)
    {
        name = nam;
        furniture = new List<Furniture>();
    }
    public void AddFurniture(Furniture f)
    {
        furniture.Add(f);
    }
    /// <summary>
    /// Only each entry's value string is kept, and the type is dropped. Furniture whose reference
    /// name is not in the table keeps its current variables.
    /// </summary>
    public void SetVariables(Dictionary<string, Dictionary<string, ValueAndType>> variables)
    {
        foreach (Furniture furn in furniture)
        {
            if (variables.ContainsKey(furn.refrenceName))
            {
                Dictionary<string, string> newVariable = new Dictionary<string, string>();
                foreach (string propName in variables[furn.refrenceName].Keys)
                {
                    newVariable.Add(propName, variables[furn.refrenceName][propName].value);
                }
                // Each item gets its own new dictionary, so later changes to one item do not
                // affect the others.
                furn.variables = new Dictionary<string, string>(newVariable);
                
            }
        }
    }
}

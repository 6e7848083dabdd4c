/*
 * A name and a texture, set by the two-argument constructor and read through getters.
 */
using UnityEngine;

[System.Serializable]
public class InventoryItem
{
    private Texture2D image;
    private string name;

    public InventoryItem()
    {
    }

    public InventoryItem(string name, Texture2D image)
    {
        this.name = name;
        this.image = image;
    }

    public Texture2D getImage()
    {
        return image;
    }

    public string getName()
    {
        return name;
    }
}

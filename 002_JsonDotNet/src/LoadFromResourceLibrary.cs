/*
 * Fills a Dropdown on the same GameObject with sprites taken from a ResourceLibrary, using each
 * sprite's name as the option label and the sprite as its image. Start builds the option list
 * once, and DisplaySprite copies the chosen option's image into a separate Image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//MonoBehavior placed on a Dropdown UI element. Loads data into the DropDown element dynamically from a ResourceLibrary.

public class LoadFromResourceLibrary : MonoBehaviour
{
    //The library that the Dropdown loads from.
    public ResourceLibrary lib;

    //Bool flags determing which resources are loaded.
    public bool loadCharacters;
    public bool loadFurniture;
    public bool loadBackgrounds;

    //A pointer to the Dropdown associated with this LoadFromResourceLibrary.
    private Dropdown dropDown;

    //A list containing all the sprites to display on the Dropdown.
    private List<Sprite> sprites = new List<Sprite>();

    //The Image that shows the sprite of the chosen option.
    public Image displaySprite;

    //On start
    
    void Start()
    {
        //Find the associated Dropdown.
        this.dropDown = this.transform.GetComponent<Dropdown>();

        //Read from the appropriate resources

        if (this.loadCharacters)
        {
            // Only the "Characters" list is read here; the furniture and background flags are not
            // consulted in Start.
            this.sprites = this.lib.GetSpriteList("Characters");
        }

        //Build a list of options to pass into the Dropdown

        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();

        //For each sprite, put the sprite into an OptionData. Add all the newly made OptionDatas to a list of options.

        foreach(Sprite s in this.sprites)
        {
            //The 2 parameters are the name shown in the Dropdown, and the sprite associated with that name.
            Dropdown.OptionData newOption = new Dropdown.OptionData(s.name, s);

            //Add options to the growing list
            options.Add(newOption);
        }

        //Add options to the Dropdown

        this.dropDown.AddOptions(options);
    }

    //Shows the sprite of the Dropdown option at the given index.
    public void DisplaySprite(int index)
    {
        // The index counts every option in the Dropdown, including any that were there before
        // Start appended the sprites.
        this.displaySprite.sprite = this.dropDown.options[index].image;
    }
}

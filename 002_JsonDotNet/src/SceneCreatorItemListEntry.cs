/*
 * Represents one placed scene object in the contents panel and acts on item. ToggleEntry selects
 * it through GameControl and passes it to BookNavigation.GrabbedGO, and Update fades the entry
 * toward the chosen opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SceneCreatorItemListEntry : MonoBehaviour
{
    public Toggle visibilityToggle;
    public Toggle movementToggle;
    public Text nameText;
    public GameObject item;

    public Sprite targetSprite;
    public float targetOpacity;

    /// <summary>
    /// The look depends on the selection state before FurnitureSelect runs: a selected item gets
    /// the regular sprite at 0.75, an unselected one the selected sprite at 1.
    /// </summary>
    public void ToggleEntry()
    {
        if (GameControl.instance.furnitureControl.IsSelected(item))
        {
            targetSprite = GameControl.instance.unitySprites.toggleRegular;
            targetOpacity = 0.75f;
        }
        else
        {
            targetSprite = GameControl.instance.unitySprites.toggleSelected;
            targetOpacity = 1f;
        }
        GameControl.instance.furnitureControl.FurnitureSelect(item);
        GameControl.instance.bookNavigation.GrabbedGO(item);
        if(GameControl.instance.character.ReselectFurniture!= null)
            GameControl.instance.character.ReselectFurniture();
        
         else 
            Debug.LogError(GameControl.instance.character);
         
    }

    public void ChangeVisibility()
    {
        if (item.activeInHierarchy)
            item.SetActive(false);
        else
            item.SetActive(true);

    }

    public void ToggleMovement()
    {

        item.GetComponent<AdjustableObject>().ToggleCanMove();
    }

    /// <summary>
    /// Each frame alpha moves 10% toward targetOpacity (0 toward 1: 0.1, 0.19, 0.271), and
    /// targetSprite shows until alpha is within 0.01.
    /// </summary>
    public void Update()
    {
        GetComponent<Image>().sprite = 
            Mathf.Abs(GetComponent<Image>().color.a - targetOpacity) > 0.01f ?
            targetSprite : GameControl.instance.unitySprites.toggleBlank;
            GetComponent<Image>().color = new Color(0,0,0, Mathf.Lerp(GetComponent<Image>().color.a, targetOpacity, 0.1f));

    }
}

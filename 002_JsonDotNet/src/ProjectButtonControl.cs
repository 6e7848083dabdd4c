/*
 * One project tile on the title screen. setMe fills the title, a "Last Edited" label and the
 * background sprite; every button handler passes the tile's title to TitleScreenControl, which
 * acts on the project by that name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectButtonControl : MonoBehaviour {
    public TitleScreenControl tsc;
	public Text titleText,lastEditedText;
	public Image sceneImage;
	public RectTransform myRect;

	public  void setMe( string titleName,string lastEdited, string imageName){
		titleText.text = titleName;
		lastEditedText.text = "Last Edited: " + lastEdited;
		sceneImage.sprite =	GameControl.instance.resources.GetBackgroundSprite( imageName);
	}

	public void setMeNew(){
        
    }

	/// <summary>
	/// A tile with no title text is the "new project" tile, so it creates a project instead of
	/// opening one.
	/// </summary>
	public void hitMe(){
        if ( titleText == null){
            tsc.hitNewProject();
        }
        else{
		    tsc.hitThisProject( titleText.text);
        }
    }

    public void playMe(){
        tsc.playThisProject( titleText.text);
    }

    public void duplicateMe(){
        tsc.duplicateThisProject( titleText.text);
    }

    public void editMe(){
        tsc.hitThisProject( titleText.text);
    }

    public void deleteMe(){
        tsc.deleteThisProject( titleText.text);
    }
}

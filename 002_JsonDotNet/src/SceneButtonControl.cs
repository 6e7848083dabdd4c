/*
 * One scene tile in the project screen's list. setMe shows the title and a background thumbnail
 * and blanks the last-edited label; every action handler passes the tile's title to
 * ProjectScreenControl. Renaming swaps the title button for an input field, and finishEditName
 * commits the change through SaveToPrefs, rebuilding the whole list only when the rename is
 * accepted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneButtonControl : MonoBehaviour {
	public ProjectScreenControl psc;
    public Text titleText,lastEditedText;
	public Image sceneImage;
	public RectTransform myRect;
    public InputField sceneTitleInput;
    public GameObject sceneTitleButton;

	public  void setMe( string titleName,string lastEdited, string imageName){
		titleText.text = titleName;
		lastEditedText.text = string.Empty;
		sceneImage.sprite =	GameControl.instance.resources.GetBackgroundSprite( imageName);

	}

	public void setMeNew(){
	}

    /// <summary>
    /// A tile with no title text is the new-scene button, so a click creates a scene instead of
    /// opening one.
    /// </summary>
    public void hitMe(){
        if (titleText == null)
        {
            psc.hitNewScene();
        }
        else
        {
            psc.hitThisScene_layout(titleText.text);
        }    
    }

    public void playHit(){
        psc.hitThisScene_play( titleText.text);
    }

    public void duplicateMe(){
        psc.duplicateThisScene ( titleText.text);
    }

    public void scriptHit(){
        psc.hitThisScene_scriptor (titleText.text);
    }

    public void layoutHit(){
        psc.hitThisScene_layout ( titleText.text);
    }

    public void deleteMe(){
        psc.deleteThisScene ( titleText.text);
    }

    public void hitEditName(){
        sceneTitleButton.SetActive( false);
        sceneTitleInput.gameObject.SetActive( true);
        sceneTitleInput.text = titleText.text;
    }

    public void finishEditName(){
        sceneTitleButton.SetActive( true);
        sceneTitleInput.gameObject.SetActive( false);
        
        // The current title identifies the scene and the input text is the new name.
        bool changed = SaveToPrefs.changeSceneTitle ( psc.projectName, titleText.text, sceneTitleInput.text);
        // When the rename is refused nothing is rebuilt, so the tile keeps showing its old title.
        if ( changed){
            psc.populateScenes ();
         }
    }
}

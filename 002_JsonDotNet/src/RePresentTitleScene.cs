/*
 * Runs the title screen. On load it fades a black curtain out and plays the theme song. Hovering
 * swaps the button sprites, and the credits panel wipes in and out through its fillAmount.
 * Pressing start plays a click and asks the transition to show; once it calls back, the
 * ScenarioRunner scene is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RePresentTitleScene : MonoBehaviour {

    public Image startImage;
    public Sprite startSprite;
    public Sprite startSpriteHover;

    public Image creditsImage;
    public Sprite creditsSprite;
    public Sprite creditsSpriteHover;

    public Image curtain;
    public Image creditsPanelImage;

    // Use this for initialization
    public void Awake () {
        // Starting in Awake lets the fade run from the very first frame.
        StartCoroutine(RaiseCurtainRoutine());
    }

    public void Start() {
        GameControl.instance.sound.PlayThemeSong();
    }

    void OnTransitionShowing()
    {
        // setScriptorName is cleared before the scenario scene loads.
        SceneSaveLoad.setScriptorName = false;
        SceneManager.LoadScene("Scenes/ScenarioRunner");
    }

    IEnumerator RaiseCurtainRoutine()
    {
        float clock = 0f;
        Color curtainColor = new Color(0f, 0f, 0f, 1f);
        while (curtain.color.a > 0f)
        {
            // With the clock doubled, alpha reaches 0 after 0.5 s; Lerp clamps at 0, which ends
            // the loop.
            curtainColor = new Color(0f, 0f, 0f, Mathf.Lerp(1f, 0f, clock * 2f));
            curtain.color = curtainColor;
            clock += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }
    }

    public void OnStartPlayingRePresent()
    {
        GameControl.instance.sound.PlayClick();
        GameControl.instance.transition.Show(new SceneTransition.ShowCallbackDelegate(this.OnTransitionShowing));
    }

    public void OnStartHover()
    {
        startImage.sprite = startSpriteHover;
    }

    public void OnStartHoverEnd()
    {
        startImage.sprite = startSprite;
    }

    public void OnCreditsHover()
    {
        creditsImage.sprite = creditsSpriteHover;
    }

    public void OnCreditsHoverEnd()
    {
        creditsImage.sprite = creditsSprite;
    }

    public void OnCreditsOpen()
    {
        StartCoroutine(ShowCreditsRoutine());
    }

    public void OnCreditsClose()
    {
        StartCoroutine(HideCreditsRoutine());
    }

    IEnumerator ShowCreditsRoutine()
    {
        GameControl.instance.sound.PlayClick();
        float clock = 0f;
        // The panel catches raycasts while it is opening, so it blocks clicks beneath it; closing
        // turns this off at once.
        creditsPanelImage.raycastTarget = true;
        while (creditsPanelImage.fillAmount < 1f)
        {
            // A fivefold clock fills the panel in 0.2 s, and the loop ends when fillAmount reaches
            // 1.
            creditsPanelImage.fillAmount = Mathf.Lerp(0f, 1f, clock*5f);
            clock += Time.deltaTime;
            
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator HideCreditsRoutine()
    {
        GameControl.instance.sound.PlayClick();
        float clock = 0f;
        creditsPanelImage.raycastTarget = false;
        while (creditsPanelImage.fillAmount > 0f)
        {
            creditsPanelImage.fillAmount = Mathf.Lerp(1f, 0f, clock*5f);
            clock += Time.deltaTime;
            
            yield return new WaitForEndOfFrame();
        }
    }
}

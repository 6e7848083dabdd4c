/*
 * Keeps one font size for every Text in the texts array. The size starts from the first element's
 * size, so texts must hold at least one element. It steps up or down by one and stays within 1 to
 * 27. The class can also show, hide or toggle its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {

    public Text[] texts;
    public int textSize;

    // Use this for initialization
    void Start() {
        textSize = texts[0].fontSize;
        SetTextSize();
    }

    // Update is called once per frame
    void Update() {

    }

    public void ToggleMenu() {
        gameObject.SetActive(!gameObject.activeSelf);
    }

    public void CloseMenu() {
        gameObject.SetActive(false);
    }

    private void SetTextSize() {
        foreach (Text t in texts) {
            t.fontSize = textSize;
        }
    }

    public void IncreaseTextSize() {
        // At 27 the size stays put, but every Text is still reset to it.
        if (textSize < 27) {
            textSize++;
        }
        SetTextSize();
    }

    public void DecreaseTextSize() {
        if (textSize > 1) {
            textSize--;
        }
        SetTextSize();
    }
}

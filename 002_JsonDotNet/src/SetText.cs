/*
 * Caches the InputField on the same object in Start, then copies a given GameObject's name into
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetText : MonoBehaviour {
    private InputField text;

    void Start() {
        text = transform.GetComponent<InputField>();
    }

    // Update is called once per frame
    void Update() {

    }
    public void SetTextFromGameObjectName(GameObject g) {
        text.text = g.name;
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BackgroundItem : MonoBehaviour {
	/* Don't use persistent singleton SceneSaveLoad.instance directly because it
	won't get garbage collected upon scene exit, causing new objects made in future
	scenes to unintentionally reflect changes meant for a past scene, for example
	multiple background objects.
	*/
	public SceneSaveLoadInstance saveLoad;
	public GameObject bgObject;

	// Use this for initialization
	void Start () {
	}

	void Update () {
		if (SceneSaveLoad.instance != null && saveLoad == null) {
			saveLoad = SceneSaveLoad.instance;
		}
	}

	public void ChangeBG()
	{
		bgObject.GetComponent<SpriteRenderer> ().sprite = GetComponent<Image> ().sprite;
		saveLoad.background = GetComponent<Image> ().sprite.name;
	}

	public void ResizeSpriteToScreen() {
		SpriteRenderer sr = bgObject.transform.GetComponent<SpriteRenderer>();
		if (sr == null) {
			return;
		}

		bgObject.transform.localScale = new Vector3(1,1,1);

		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;

		float worldScreenHeight = Camera.main.orthographicSize * 2f;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
	}
}

/*
 * Loads every asset under each Resources path in folders and, for each Sprite, either creates a
 * bare object with a SpriteRenderer or clones template with its Image set to that sprite under
 * this object. Afterwards it gathers every child of this object into children and deactivates all
 * of them, leaving a pager to choose which ones show.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopulateFromFolder : MonoBehaviour {
	public string[] folders;
    public GameObject template;
    public GameObject[] children;

    public int objectsPerPage;

    public PageButtonsManager buttonManager;

	// Use this for initialization
	void Start () {
		
		int index = 0;

		foreach (string s in folders) {
			Object[] loadedImgs = Resources.LoadAll (s);

			foreach (Object o in loadedImgs) {
				Sprite spr = o as Sprite;
				if (spr != null) {
					if (template == null) {
						// Without a template the new object stays at the scene root with no sprite
						// assigned, so it is not collected into children.
						GameObject spawn = new GameObject (spr.name);
						SpriteRenderer spawnUI = spawn.AddComponent<SpriteRenderer> ();

						
					} else {
						GameObject spawn = Instantiate (template);
						spawn.SetActive (true);
						Image spawnUI = spawn.GetComponent<Image> ();
						spawnUI.sprite = spr;
						spawn.name = spr.name;
						spawn.transform.SetParent (transform);
                    }

				}
			}
		}

        // Every child counts, including any that were present before loading.
        children = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            children[i] = transform.GetChild(i).gameObject;
            children[i].SetActive(false);
        }
    }
    void Update()
    {

    }
}

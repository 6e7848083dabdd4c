/*
 * Splits the objects that PopulateFromFolder collected into pages of objectsPerPage and activates
 * only the current page's objects every frame. Start builds page buttons from the page count.
 * ChangePage takes the page number from the clicked button's sibling position and recolors the
 * buttons so the chosen one is white. The original button stands for page 0, and the spawned
 * copies stand for the later pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageOrganization : MonoBehaviour {
    public GameObject button;
    public Transform holder;

    public int objectsPerPage;
    public int currentPageOn;
    public GameObject[] objects;

    private GameObject[] spawnedButtons;

    // Use this for initialization
    void Start () {
        objects = transform.GetComponent<PopulateFromFolder>().children;
        // Ceiling division with at least one page: 12 objects at 5 per page gives (12 + 4) / 5 =
        // 3.
        MakePageButtons(Mathf.Max(1, (objects.Length + objectsPerPage - 1) / objectsPerPage));
    }

    // Update is called once per frame
    void Update () {
        // children is re-read every frame, so a rebuilt list is paged without a restart.
        objects = transform.GetComponent<PopulateFromFolder>().children;
        int objectIndex = 0;
        // Page 2 at 5 per page shows indices 10 to 14 and deactivates all the others.
        int pageStart = currentPageOn * objectsPerPage;
        foreach (GameObject go in objects)
        {
            if (objectIndex >= pageStart && objectIndex < pageStart + objectsPerPage) {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
            objectIndex++;
        }
    }

	public void ChangePage(Transform t) 
	{
		// The page number is the clicked button's position among its siblings, so the order of the
		// buttons under their parent defines the page order.
		int index = t.GetSiblingIndex ();
		currentPageOn = index;
		if (index == 0) {
			button.GetComponent<Image> ().color = Color.white;
			foreach (GameObject go in spawnedButtons) {
				go.GetComponent<Image> ().color = Color.black;
			}
		} else {
			button.GetComponent<Image> ().color = Color.black;
			foreach (GameObject go in spawnedButtons) {
				if (go.transform.GetSiblingIndex () == index) {
					go.GetComponent<Image> ().color = Color.white;
				} else {
					go.GetComponent<Image> ().color = Color.black;
				}
			}
		}
	}

    public void MakePageButtons(int amt)
    {
        if (spawnedButtons != null)
        {
            foreach(GameObject go in spawnedButtons)
            {
                Destroy(go);
            }
        }
        // Only amt - 1 copies are made because the template button covers the first page; earlier
        // copies are destroyed first so repeat calls don't stack.
        spawnedButtons = new GameObject[amt - 1];
        for (int i = 0; i < amt - 1; i++)
        {
            GameObject spawn = Instantiate(button);
            spawn.transform.parent = holder;
            spawn.transform.localScale = new Vector3(.15f, .15f, .15f);
            spawnedButtons[i] = spawn;
            spawn.GetComponent<Image>().color = Color.black;
        }
    }
}

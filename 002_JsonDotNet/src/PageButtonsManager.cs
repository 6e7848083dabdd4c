/*
 * Keeps a page label in step with a book view and shows a sliding window of page buttons around a
 * chosen center button. Update rewrites the label every frame from the book's current page.
 * GoToPage and Center read the index held by a clicked button's pageButton component: GoToPage
 * moves the book to that page, and Center re-centers the window on it. CenterAroundCenterButton
 * shows the buttons within half a window of centerButtonIndex, hides the rest, and near either end
 * also shows one button from the opposite end.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageButtonsManager : MonoBehaviour {
    public Text pageNum;
    public GameObject[] spawnedButtons;
    public BookNavigation book;

    public int centerButtonIndex;

    public bool background;

    public int displayedButtons = 5;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (book.extended)
        {
            // In extended mode the label is a range reaching three pages past the current one,
            // clamped to the total; with current 5 and total 7, 8 is clamped to 7 and the label
            // reads "6-7".
            float lastShownPage = book.currentPageNum + 3;
            if (lastShownPage > book.totalPageNum) {
                lastShownPage = book.totalPageNum;
            }

            pageNum.text = (book.currentPageNum + 1) + "-" + lastShownPage;
            
        }
        else
        {
            // currentPageNum is zero-based, so one is added for display.
            pageNum.text = (book.currentPageNum + 1) + "";
        }
    }

    public void GoToPage(Transform t)
    {
        book.currentPageNum = t.GetComponent<pageButton>().index;
    }

    public void Center(Transform t)
    {
        centerButtonIndex = t.GetComponent<pageButton>().index;
        CenterAroundCenterButton(displayedButtons);
    }

    public void CenterAroundCenterButton(int displayedButtons)
    {
        // Buttons shown on each side of the center: 5 gives 2, and 4 gives 1 because the cast
        // truncates 1.5.
        int bothWays = (int)((displayedButtons - 1) / 2f);
        int backwardOvershoot = centerButtonIndex + bothWays;
        // -1 means no wrap-around button. A window running past the start picks the last button,
        // and one running past the end picks index 0. The second check runs later, so it wins when
        // both apply.
        int forwardOvershoot = -1;
        if (centerButtonIndex - bothWays < 0)
        {
            forwardOvershoot = spawnedButtons.Length - 1;
        }

        if (centerButtonIndex + bothWays > spawnedButtons.Length-1)
        {
            forwardOvershoot = 0;
        }

        // A wrap button from the high end is moved to first sibling so it sits before the window;
        // with 10 buttons, index 9 passes since 9 > 5.
        if (forwardOvershoot > spawnedButtons.Length / 2)
        {
            foreach (GameObject go in spawnedButtons)
            {
                int index = go.GetComponent<pageButton>().index;
                if (index == forwardOvershoot)
                {
                    go.SetActive(true);
                    go.transform.SetAsFirstSibling();
                    go.GetComponent<Image>().color = Color.white;
                }
            }
        }

        foreach (GameObject go in spawnedButtons)
        {
            int index = go.GetComponent<pageButton>().index;
            if ((index >= centerButtonIndex - bothWays) && (index <= centerButtonIndex + bothWays))
            {
                go.SetActive(true);
                // Window buttons are appended as last siblings in spawnedButtons order, so their
                // on-screen order follows the array.
                go.transform.SetAsLastSibling();
                if (index == centerButtonIndex)
                {
                    go.GetComponent<Image>().color = Color.black;
                }
                else
                {
                    go.GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                // The wrap button is kept active even though it lies outside the window.
                if (index != forwardOvershoot)
                {
                    go.SetActive(false);
                }
            }

        }

        // A low-end wrap button (index 0) is appended after the window; the lower bound excludes
        // the -1 no-wrap case.
        if (forwardOvershoot < spawnedButtons.Length / 2 && forwardOvershoot >= 0)
        {
            foreach (GameObject go in spawnedButtons)
            {
                int index = go.GetComponent<pageButton>().index;
                if (index == forwardOvershoot)
                {
                    go.SetActive(true);
                    go.transform.SetAsLastSibling();
                    go.GetComponent<Image>().color = Color.white;
                }
            }
        }
    }

}

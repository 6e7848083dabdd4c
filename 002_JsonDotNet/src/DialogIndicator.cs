using UnityEngine;

public class DialogIndicator : MonoBehaviour
{
    DialogCanvas dc;
    
	// Use this for initialization
	void Start ()
    {
        dc = GameObject.Find("DialogCanvas").GetComponent<DialogCanvas>();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void onIndicatorClick()
    {
        int page = int.Parse(gameObject.name.Substring(5));
        
        dc.currPage = page;
        dc.jumpToPage(page);


    }
}

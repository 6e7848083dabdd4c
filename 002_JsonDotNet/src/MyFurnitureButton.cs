/*
 * On each left click, converts the mouse position to world space through the main camera. If that
 * point lies inside this button's 2D box collider, the first child object is passed to
 * BookNavigation.CreateO. Start overwrites furn and box2d from the hierarchy.
 */
using UnityEngine;

public class MyFurnitureButton : MonoBehaviour
{
    public BoxCollider2D box2d;
    private BookNavigation book;

    //Each component of the furniture button is referenced here.
    public GameObject furn;
    public int pageNum;

    // Use this for initialization
    void Start()
    {
        book = GameObject.Find("BookNavigation").GetComponent<BookNavigation>();
        furn = transform.GetChild(0).gameObject;
        box2d = transform.GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) { 
            Vector3 curScreenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (box2d.OverlapPoint(curScreenPoint))
                book.CreateO(furn);
        }
    }
}

/*
 * Runs a scene editor's item book and the placement of items into the scene. Start loads object,
 * character and background entries from GameControl's resources into paged lists of inactive
 * button transforms. Each tab keeps its own page number, and goToPage shows one page, or three
 * when the extenders are extended. A book button's click calls CreateO, which builds a uniquely
 * named copy held at creatorPos (the tube) until GrabbedGO takes it. FixedUpdate then drags the
 * grabbed object with the mouse, and a mouse-up in Update calls placedGameObject, which clones it
 * into the scene at the next z layer. sceneGOs holds placed objects, the layer methods reorder
 * them by shifting or swapping z, UpdateSceneContentsList rebuilds the list panel after such
 * changes, and the static usedNames list keeps generated names distinct.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BookNavigation : MonoBehaviour
{
    Transform bookCanvas;

    public PageButtonsManager pageButtons;
    public PopulateFromFolder backgroundOrganizer;

    public GameObject objectHolder;
    public GameObject backgroundHolder;

    /// <summary>
    /// Master lists of every button added, one per tab. Search repacks the page lists from these,
    /// so items a filter dropped from the pages can come back on a later search.
    /// </summary>
    List<Transform> allObjectsInBook;
    List<Transform> allCharactersInBook;
    List<Transform> allBackgrounds;

    /// <summary>
    /// Last search result; Start points it at allObjectsInBook and SearchObjects replaces it.
    /// </summary>
    public List<Transform> searchedObjects;


    /// <summary>
    /// Assigned in Start, so it refers to the most recently started instance.
    /// </summary>
    public static BookNavigation instance;
    /// <summary>
    /// All extenders are toggled together and extenders[0].extended is read as the book's extended
    /// state, so the array needs at least one element.
    /// </summary>
    public ExtendAndRetract[] extenders;

    public Transform objectPanel;


    public Transform furnitureParent;
    /// <summary>
    /// Each inner list is one page of button transforms under objectPanel. AddFurnitureToBook fills
    /// pages of 10, Start fills backgroundPages in groups of 12, and ReassignPages repacks the
    /// current tab in groups of 10.
    /// </summary>
    public List<List<Transform>> pages;
    public List<List<Transform>> characterPages;
    public List<List<Transform>> backgroundPages;


    /// <summary>
    /// Refilled by goToPage from whichever page set it last showed.
    /// </summary>
    public List<MyKeyValue> pagesSeen;


    /// <summary>
    /// Copied from extenders[0].extended after each toggle; when true, goToPage shows three
    /// consecutive pages and NextPage and PreviousPage step by 3.
    /// </summary>
    public bool extended { get; private set; }
    public Sprite blueTab;
    public Sprite yellowTab;

    public GameObject objectsTab;
    public GameObject charactersTab;
    public GameObject backgroundsTab;

    enum BookIn { Character, Background, Object};
    /// <summary>
    /// Page each tab was on when it was left; the ExtendOrRetract methods save and restore these on
    /// a tab switch.
    /// </summary>
    int objectsPageOn;
    int backgroundsPageOn;
    int charactersPageOn;

    /// <summary>
    /// Z gap between layers: each placement lowers maxZ by this much, and moveToFront and
    /// moveToBack shift other objects by it.
    /// </summary>
    float layerSize = 0.01f;
    /// <summary>
    /// Set by GrabbedGO from its argument and read once by placedGameObject, which then sets it
    /// back to true, so one placement can skip rebuilding the contents list.
    /// </summary>
    bool updateLayerPanel = true;

    public List<GameObject> Furniture;



    /// <summary>
    /// Static, so names reserved by CreateObject stay taken across instances until clearNames
    /// empties the list.
    /// </summary>
    public static List<string> usedNames = new List<string>();

    public GameObject cornerPrefab;
    public GameObject buttonPrefab;
    GameObject currentPage;
    int pageViewing = 1;

    GameObject leftG;
    GameObject rightG;

    public int currentPageNum = 0;

    List<GameObject> grabbedThisFrame = new List<GameObject>();


    /// <summary>
    /// Object waiting in the tube after a book click; each CreateObject destroys the previous one,
    /// and placedGameObject replaces it with a clone in the scene.
    /// </summary>
    public GameObject created;
    /// <summary>
    /// Clone most recently placed by placedGameObject; Update clears its inBook and held flags
    /// every frame.
    /// </summary>
    public GameObject created2;

    /// <summary>
    /// Focused object: target of dragging, of the Delete key and of the red name in the contents
    /// list. Its children tagged circle are shown while it has focus.
    /// </summary>
    public GameObject grabbedGO;
    public GameObject scene;
    public GameObject creatorPos;

    public GameObject characterPrefab;


    public bool alreadyGrabbedThisFrame = false;
    public bool variablePanelUp;

    public bool xLock;
    public bool yLock;

    private int endOfFurniturePages;

    public int totalPageNum = 1;

    public List<GameObject> sceneGOs = new List<GameObject>();

    public bool grabbing;
    public bool grabbed;
    public bool adjust;
    public bool holding;

    /// <summary>
    /// Object the layer commands act on; set when an object is placed or dragged.
    /// </summary>
    public GameObject adjustingObject;

    Transform mouse;

    /// <summary>
    /// Offset subtracted from the mouse position when an object leaves the tube; CreateObject
    /// resets it to zero.
    /// </summary>
    Vector2 diff;

    Object[] AllFurnitureL;
    Object[] AllCharacterL;

    int count;
    int pageCount;

    int viewingPageNum;

    public Text adjustText;

    /// <summary>
    /// Object and mouse positions captured in GrabbedGO; FixedUpdate moves the object by the
    /// mouse's displacement from these.
    /// </summary>
    Vector2 startPos;
    Vector2 mStartPos;

    /// <summary>
    /// maxZ is the z given to the next placed object and falls by layerSize each time. minZ keeps
    /// the -5 set in Start and is the z moveToBack uses.
    /// </summary>
    float maxZ;
    float minZ;


    public GameObject sceneItemListParent;
    public GameObject sceneItemListPrefab;
    List<SceneCreatorItemListEntry> sceneItemListEntries = new List<SceneCreatorItemListEntry>();


    /// <summary>
    /// Selects which page set the paging, search and refresh methods work on.
    /// </summary>
    BookIn pagesOn;


    // Backgrounds
    public GameObject backgroundButtonTemplate;

    // Use this for initialization
    void Start()
    {
        // The objects tab is the first one shown; the ReassignPages call at the end of Start
        // repacks pages for it.
        pagesOn = BookIn.Object;

        allObjectsInBook = new List<Transform>();
        allCharactersInBook = new List<Transform>();
        allBackgrounds = new List<Transform>();

        // Both start at -5, so the first placed object sits at -5, the next at -5.01, and so on.
        minZ = -5;
        maxZ = -5;

        extended = false;
        pageCount = 0;

        objectsPageOn = 0;
        backgroundsPageOn = 0;
        charactersPageOn = 0;


        grabbedThisFrame = new List<GameObject>();

        variablePanelUp = false;
        pageViewing = 1;
        currentPageNum = 0;
        pages = new List<List<Transform>>();
        characterPages = new List<List<Transform>>();

        endOfFurniturePages = 0;



        sceneGOs = new List<GameObject>();

        adjust = false;
        holding = false;
        grabbing = false;
        count = 0;
        xLock = false;
        yLock = false;

        grabbed = false;

        instance = this;

        this.Furniture = new List<GameObject>();

        // Needs a scene object named mouse; its transform is the pointer position used for
        // dragging.
        mouse = GameObject.Find("mouse").transform;

        AllSceneProps.init(characterPrefab, scene.transform);


        {
            // Each resource path becomes a GameObject with its own book button. The first three
            // lists feed the objects tab and the Characters list feeds the characters tab.
            foreach(string fp in GameControl.instance.resources.GetStringList("Embrace/Actors", string.Empty))
            {
                AddFurnitureToBook(GameControl.instance.resources.CreateGameObject(fp));
            }

            foreach (string fp in GameControl.instance.resources.GetStringList("Represent", string.Empty))
            {
                AddFurnitureToBook(GameControl.instance.resources.CreateGameObject(fp));
            }

            foreach (string fp in GameControl.instance.resources.GetStringList("Embrace/Prefabs", "Characters"))
            {
                AddFurnitureToBook(GameControl.instance.resources.CreateGameObject(fp));
            }
        }

       
            // Passing true routes these into characterPages and adds NPCPD and PlayerPD components
            // to them.
            foreach (string fp in GameControl.instance.resources.GetStringList("Characters", string.Empty))
            {
                AddFurnitureToBook(GameControl.instance.resources.CreateGameObject(fp), true);
            }
      

        //SETTING UP PAGES
        backgroundPages = new List<List<Transform>>();
        List<Transform> toAdd = new List<Transform>();

        // Counts items on the page being built. A page closes when the counter already reads 11,
        // so background pages hold 12: sprites 1 to 11 raise it to 11 and the 12th flushes the
        // page.
        int bgCount = 0;
        foreach (Sprite s in GameControl.instance.resources.GetSpriteList("Backgrounds"))
        {
            // Null sprites are skipped, with no button and no count.
            if (s != null)
            {
                // Each background button starts inactive; goToPage turns it on when its page is
                // shown.
                GameObject thing = Object.Instantiate(backgroundButtonTemplate);
                thing.SetActive(false);
                Image spriteInBook = thing.GetComponent<Image>();
                spriteInBook.sprite = s;
                thing.name = s.name;
                thing.transform.SetParent(objectPanel);
                thing.transform.localScale = new Vector3(1.9f, 1.9f, 1.9f);
                toAdd.Add(thing.transform);
                allBackgrounds.Add(thing.transform);
                if(bgCount >= 11)
                {
                    // A copy is stored because toAdd is cleared and reused for the next page.
                    backgroundPages.Add(new List<Transform>(toAdd));
                    bgCount = 0;
                    toAdd.Clear();
                }
                else
                {
                    bgCount += 1;
                }
            }
        }
        // Adds the remaining sprites as the last page; with 0 sprites or a multiple of 12 this
        // page is empty.
        backgroundPages.Add(new List<Transform>(toAdd));
        // Assigns the same list instance, not a copy.
        searchedObjects = allObjectsInBook;
        // Hides every button and shows page 0; ReassignPages then repacks the objects tab into
        // pages of 10 and shows the current page.
        TurnAllOff();
        goToPage(0, pages);
        ReassignPages();
        currentPageNum = 0;
    }


    /// <summary>
    /// Filters the current tab by case-insensitive name prefix and repacks its page set from only
    /// the matches, so an empty string matches every candidate. Buttons are all turned off first,
    /// so non-matches stay hidden, and the view returns to page 0.
    /// </summary>
    public void SearchObjects(string s)
    {
		searchedObjects = ObjectsStartingWithString (s);
		TurnAllOff ();
        currentPageNum = 0;
        ReassignPages(searchedObjects);
        if (pagesOn == BookIn.Object)
        {
            goToPage(0, pages);
        }
        if (pagesOn == BookIn.Background)
        {
            goToPage(0, backgroundPages);
        }
        if (pagesOn == BookIn.Character)
        {
            goToPage(0, characterPages);
        }
	}


    /// <summary>
    /// Rebuilds the contents panel from scratch: old entries are destroyed, then one entry per
    /// sceneGOs item is created in list order, with the same sibling index. Each scene object must
    /// carry an AdjustableObject, because the movement toggle reads canMove.
    /// </summary>
    public void UpdateSceneContentsList()
    {
        Debug.LogWarning("Updating contents list: " + sceneGOs.Count);
        foreach(SceneCreatorItemListEntry oldEntry in sceneItemListEntries)
        {
            Destroy(oldEntry.gameObject);
        }
        sceneItemListEntries.Clear();
        for(int entryIndex = 0; entryIndex < sceneGOs.Count; entryIndex++)
        {
           
            GameObject sceneGo = sceneGOs[entryIndex];
            GameObject entryGo = Instantiate(sceneItemListPrefab);
            SceneCreatorItemListEntry entry = entryGo.GetComponent<SceneCreatorItemListEntry>();
            entry.nameText.text = sceneGo.name;
            entry.item = sceneGo;
            entry.visibilityToggle.isOn = sceneGo.activeInHierarchy;
            // The focused object is found by instance ID and its entry name is drawn in red.
            if(grabbedGO != null && grabbedGO.GetInstanceID() == sceneGo.GetInstanceID())
                 entry.nameText.color = new Color(255, 0, 0);
            // The toggle is on when the object is locked, that is when canMove is false.
            entry.movementToggle.isOn = !sceneGo.GetComponent<AdjustableObject>().canMove;
            entryGo.transform.SetParent(this.sceneItemListParent.transform);
            entryGo.GetComponent<RectTransform>().SetSiblingIndex(entryIndex);
            sceneItemListEntries.Add(entry);
        }
    }

    // Update is called once per frame
    void Update()
    {
        alreadyGrabbedThisFrame = false;

        // Keeps the last placed clone flagged as out of the book and not held, every frame.
        if (created2 != null)
        {
            created2.GetComponent<AdjustableObject>().inBook = false;
            created2.GetComponent<AdjustableObject>().held = false;
        }
        if (holding && created != null)
        {
            created.GetComponent<AdjustableObject>().inBook = false;
        }

        // While in the tube, the pending object is pinned to creatorPos each frame.
        if(created != null && created.GetComponent<AdjustableObject>().inTube)
        {
            created.transform.position = creatorPos.transform.position;
        }

        // Releasing the left button ends a drag. placedGameObject commits an object taken from the
        // tube, or otherwise only clears grabbed.
        if (grabbing && grabbed)
        {
            if (Input.GetMouseButtonUp(0))
            {
                placedGameObject();
            }
        }




        // The Delete key removes the focused object from the scene.
        if (Input.GetKeyUp(KeyCode.Delete))
        {
            DeleteLastFocusedObject();
        }
    }

    /// <summary>
    /// Empties sceneGOs without destroying the objects. Because the list is cleared first,
    /// ResetAdjust only resets the adjust flag and the button text here.
    /// </summary>
    public void clearFurnitureList()
    {
        sceneGOs.Clear();

        ResetAdjust();
    }

    private void sortGOsList()
    {
        // Ascending z. Since maxZ falls with each placement, the most negative z comes first; for
        // example, -5, -5.02 and -5.01 sort to -5.02, -5.01, -5.
        sceneGOs.Sort((go1, go2) => { return go1.transform.position.z.CompareTo(go2.transform.position.z); });
    }

    /// <summary>
    /// Adding and re-sorting keeps sceneGOs ordered by z.
    /// </summary>
    private void addToSceneGOs(GameObject go)
    {
        sceneGOs.Add(go);
        sortGOsList();
    }

    /// <summary>
    /// Commits a drag. If the pending object has left the tube, it is replaced by a clone that
    /// keeps its name, is inserted at index 0 of sceneGOs without re-sorting, goes under the
    /// scene's first child and takes z = maxZ before maxZ drops by layerSize. The clone becomes the
    /// focused and adjusting object, and its circle handles are shown. Otherwise only grabbed is
    /// cleared, and the current focus gets its handles shown.
    /// </summary>
    public void placedGameObject()
    {
        if (created != null && !created.GetComponent<AdjustableObject>().inTube)
        {
            
            // Instantiate appends (Clone) to the name, so the original name is copied back.
            created2 = Instantiate(created);
            created2.name = created.name;
            if (sceneGOs.Contains(created))
                sceneGOs.Remove(created);
            Destroy(created);


            
                    sceneGOs.Insert(0, created2);      



            created2.transform.parent = scene.transform.GetChild(0);
            grabbed = false;
            grabbing = false;
            holding = false;
            // Example: with maxZ at -5.02, the clone is placed at z -5.02 and the next placement
            // will use -5.03.
            created2.transform.position = new Vector3(created2.transform.position.x, created2.transform.position.y, maxZ);
            maxZ -= layerSize;
            AdjustableObject adju = created2.GetComponent<AdjustableObject>();
            adju.placed = true;

            // Hides the previous focus's circle-tagged children before focus moves to the clone.
            if (grabbedGO != null)
            {
                for (int j = 0; j < grabbedGO.transform.childCount; j++)
                {
                    GameObject child = grabbedGO.transform.GetChild(j).gameObject;
                    if (child.CompareTag("circle"))
                    {
                        child.SetActive(false);
                    }
                }
            }
            grabbedGO = created2;
            adjustingObject = created2;

        }
        else
        {
            grabbed = false;

        }
        // Shows handles on whatever now has focus, either the new clone or the object that was
        // dragged.
        if (grabbedGO != null)
        {
            for (int j = 0; j < grabbedGO.transform.childCount; j++)
            {
                GameObject child = grabbedGO.transform.GetChild(j).gameObject;
                if (child.CompareTag("circle"))
                {
                    child.SetActive(true);
                }
            }
        }

        // Skipped once when GrabbedGO was called with updateLayrPanel false, then re-armed for the
        // next placement.
        if(updateLayerPanel)
            UpdateSceneContentsList();

        updateLayerPanel = true;
    }

    /// <summary>
    /// Removes the focused object from sceneGOs, destroys it and rebuilds the contents panel.
    /// </summary>
    private void DeleteLastFocusedObject()
    {
        holding = false;
        if (grabbedGO != null)
        {
            Debug.Log("Deleting: " + grabbedGO);
            if (sceneGOs.Contains(grabbedGO))
                sceneGOs.Remove(grabbedGO);
            Destroy(grabbedGO);
            UpdateSceneContentsList();
        }
    }

    /// <summary>
    /// Drag step on the physics tick: the new position is the start position plus the mouse's
    /// movement since the grab, per unlocked axis, keeping z. Example: start (1, 2), mouse moved
    /// from (0, 0) to (3, 1) with xLock set gives (1, 3).
    /// </summary>
    private void FixedUpdate()
    {
        grabbedThisFrame.Clear();

        // Nothing moves while the variable panel is up.
        if (grabbing && !variablePanelUp)
        {
            if (grabbed)
            {
                if (grabbedGO != null)
                {
                    adjustingObject = grabbedGO;
                    Vector2 diff = (Vector2)mouse.position - mStartPos;

                    Vector3 nPos = new Vector3(startPos.x, startPos.y, grabbedGO.transform.position.z);
                    if (!xLock)
                    {
                        nPos.x += diff.x;
                    }
                    if (!yLock)
                    {
                        nPos.y += diff.y;
                    }

                    grabbedGO.transform.position = nPos;
                }
            }
        }
    }

    /// <summary>
    /// When already on the objects tab, this toggles the extenders. From another tab, it recolours
    /// the tabs, saves that tab's page number and restores the one saved for objects. In both cases
    /// the cell height becomes 55, every button is hidden and the current page (or three pages when
    /// extended) is shown.
    /// </summary>
    public void ExtendOrRetractObjects()
    {
        layout.cellSize = new Vector2(layout.cellSize.x, 55f);
        if (pagesOn == BookIn.Object)
        {
            foreach (ExtendAndRetract extender in extenders)
            {
                extender.Toggle();
            }
        }
        else
        {
            objectsTab.GetComponent<Image>().sprite = yellowTab;
            charactersTab.GetComponent<Image>().sprite = blueTab;
            backgroundsTab.GetComponent<Image>().sprite = blueTab;
            if (pagesOn == BookIn.Character)
                charactersPageOn = currentPageNum;
            if (pagesOn == BookIn.Background)
                backgroundsPageOn = currentPageNum;
            currentPageNum = objectsPageOn;
        }
        // Counted from pages itself, so the total fits the objects tab even though pagesOn changes
        // only below.
        totalPageNum = pages.Count;
        extended = extenders[0].extended;
        TurnAllOff();
        pagesOn = BookIn.Object;
        RefreshPage();

    }


    /// <summary>
    /// Same tab switch for backgrounds, with a cell height of 38 instead of 55.
    /// </summary>
    public void ExtendOrRetractBackgrounds()
    {
        layout.cellSize = new Vector2(layout.cellSize.x, 38f);
        if (pagesOn == BookIn.Background)
        {
            foreach (ExtendAndRetract extender in extenders)
            {
                extender.Toggle();
            }
        }
        else
        {
            objectsTab.GetComponent<Image>().sprite = blueTab;
            charactersTab.GetComponent<Image>().sprite = blueTab;
            backgroundsTab.GetComponent<Image>().sprite = yellowTab;
            if (pagesOn == BookIn.Character)
                charactersPageOn = currentPageNum;
            if (pagesOn == BookIn.Object)
                objectsPageOn = currentPageNum;
            currentPageNum = backgroundsPageOn;
        }
        totalPageNum = backgroundPages.Count;
        pagesOn = BookIn.Background;


        extended = extenders[0].extended;
        TurnAllOff();
        RefreshPage();
    }
    /// <summary>
    /// Toggles every extender without changing tab, then redraws the current page set.
    /// </summary>
    public void ToggleExtenders()
    {
        foreach (ExtendAndRetract extender in extenders)
        {
            extender.Toggle();
        }
        extended = extenders[0].extended;
        RefreshPage();
    }
    /// <summary>
    /// Same tab switch for characters, with a cell height of 55.
    /// </summary>
    public void ExtendOrRetractCharacters()
    {
        layout.cellSize = new Vector2(layout.cellSize.x, 55f);
        if(pagesOn == BookIn.Character)
        {
           foreach(ExtendAndRetract extender in extenders)
            {
                extender.Toggle();
            }
                
        }
        else
        {
            objectsTab.GetComponent<Image>().sprite = blueTab;
            charactersTab.GetComponent<Image>().sprite = yellowTab;
            backgroundsTab.GetComponent<Image>().sprite = blueTab;
            if (pagesOn == BookIn.Background)
                backgroundsPageOn = currentPageNum;
            if (pagesOn == BookIn.Object)
                objectsPageOn = currentPageNum;
            currentPageNum = charactersPageOn;
        }
        totalPageNum = characterPages.Count;
            pagesOn = BookIn.Character;
        extended = extenders[0].extended;
        TurnAllOff();
        RefreshPage();
    }

    /// <summary>
    /// Hides every button in all three page sets. Buttons that a search dropped from the page sets
    /// are not reached here, but SearchObjects turned them off before it repacked.
    /// </summary>
    public void TurnAllOff()
    {
        List<Transform> combined = new List<Transform>(pages.Condense());
        combined.AddRange(backgroundPages.Condense());
        combined.AddRange(characterPages.Condense());


        foreach (Transform p in combined)
        {

            p.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Puts adjustingObject at maxZ and moves every other object with a lower z up by layerSize.
    /// Objects are told apart by name, so any object sharing its name is not shifted. Example: maxZ
    /// -5.03, objects at -5.02, -5.01 (adjusting) and -5: -5.02 becomes -5.01, the adjusting object
    /// goes to -5.03, and -5 stays.
    /// </summary>
    public void moveToFront()
    {
        if (adjustingObject != null)
        {
            foreach(GameObject c in sceneGOs)
            {
                if (c.name != adjustingObject.name)
                {
                    if (c.transform.position.z < adjustingObject.transform.position.z)
                    {
                        c.transform.position += new Vector3(0, 0, layerSize);
                    }
                }
            }
            adjustingObject.transform.position = new Vector3(adjustingObject.transform.position.x, adjustingObject.transform.position.y, maxZ);
        }
        sortGOsList();
        UpdateSceneContentsList();

    }

    /// <summary>
    /// Mirror of moveToFront: objects with a higher z move down by layerSize and adjustingObject
    /// goes to minZ, which stays -5. Example: -5 and -5.01 with -5.02 adjusting become -5.01 and
    /// -5.02, and the adjusting object takes -5.
    /// </summary>
    public void moveToBack()
    {
        if (adjustingObject != null)
        {
            foreach (GameObject c in sceneGOs)
            {
                if (c.name != adjustingObject.name)
                {
                    if (c.transform.position.z > adjustingObject.transform.position.z)
                    {
                        c.transform.position -= new Vector3(0, 0, layerSize);
                    }
                }
            }
            adjustingObject.transform.position = new Vector3(adjustingObject.transform.position.x, adjustingObject.transform.position.y, minZ);
        }
        sortGOsList();
        UpdateSceneContentsList();

    }

    /// <summary>
    /// Swaps z with the nearest other object whose z is higher, one step toward minZ; nothing
    /// changes if there is none. Only gaps under 999 count, since closestDistance starts there.
    /// </summary>
    public void moveBackward()
    {
        if (adjustingObject != null)
        {
            GameObject closest = null;
            float closestDistance = 999;
            float closestZ = 0;
            foreach (GameObject c in sceneGOs)
            {
                if (c.name != adjustingObject.name)
                {
                    if (c.transform.position.z > adjustingObject.transform.position.z)
                    {
                        float distance = c.transform.position.z - adjustingObject.transform.position.z;
                        if (distance < closestDistance)
                        {
                            closest = c;
                            closestDistance = distance;
                            closestZ = c.transform.position.z;
                        }
                    }

                }
            }
            if (closest != null)
            {
                closest.transform.position = new Vector3(closest.transform.position.x, closest.transform.position.y, adjustingObject.transform.position.z);
                adjustingObject.transform.position = new Vector3(adjustingObject.transform.position.x, adjustingObject.transform.position.y, closestZ);
            }
        }
        sortGOsList();
        UpdateSceneContentsList();
    }

    /// <summary>
    /// Swaps z with the nearest object whose z is lower, one step toward maxZ. Example: adjusting
    /// at -5.01 with others at -5.02 and -5.03 swaps with -5.02.
    /// </summary>
    public void moveForward()
    {
        if (adjustingObject != null)
        {
            GameObject closest = null;
            float closestDistance = 999;
            float closestZ = 0;
            foreach (GameObject c in sceneGOs)
            {
                if (c.name != adjustingObject.name)
                {
                    if (c.transform.position.z < adjustingObject.transform.position.z)
                    {
                        float distance = -(c.transform.position.z - adjustingObject.transform.position.z);
                        if (distance < closestDistance)
                        {
                            closest = c;
                            closestDistance = distance;
                            closestZ = c.transform.position.z;
                        }
                    }

                }
            }
            if (closest != null)
            {
                closest.transform.position = new Vector3(closest.transform.position.x, closest.transform.position.y, adjustingObject.transform.position.z);
                adjustingObject.transform.position = new Vector3(adjustingObject.transform.position.x, adjustingObject.transform.position.y, closestZ);
            }
        }
        sortGOsList();
        UpdateSceneContentsList();
    }





    /// <summary>
    /// Frees every reserved name, so CreateObject can hand out low suffixes such as (1) again.
    /// </summary>
    public static void clearNames()
    {
        usedNames.Clear();
    }

    /// <summary>
    /// Adds one book button for furn to the objects or characters page set. The size of the last
    /// page decides the page: a new one is opened when the last holds 10 items or none, or when
    /// there is no page yet. furn itself becomes a child of the button, and CreateO later uses its
    /// name and scale.
    /// </summary>
    public void AddFurnitureToBook(GameObject furn, bool characterBook = false)
    {
        if (characterBook)
        {
            if (characterPages.Count == 0)
            {
                count = 0;
            }
            else
            {
                count = characterPages[characterPages.Count - 1].Count;
            }
        }
        else
        {
            if (pages.Count == 0)
            {
                count = 0;
            }
            else
            {
                count = pages[pages.Count - 1].Count;
            }
        }
        // Example: a last page of 10 gives count 10, which resets to 0 and opens a new page.
        if (count > 9)
        {
            count = 0;
        }
        if (count == 0)
        {
            if (characterBook)
                characterPages.Add(new List<Transform>());
            else
                pages.Add(new List<Transform>());
        }



        // A null furn still leaves any page opened above in place.
        if (furn != null)
        {
            GameObject newFurn = furn;
            newFurn.SetActive(true);

            GameObject g = Instantiate(buttonPrefab);
            

            if (characterBook)
            {
                NPCPD npc = newFurn.AddComponent<NPCPD>();
                PlayerPD player = newFurn.AddComponent<PlayerPD>();
            }



            // DetectableAndPlayable scripts are disabled on the book's instance; CreateObject
            // enables them on the object it creates.
            DetectableAndPlayable[] detectables = newFurn.GetComponentsInChildren<DetectableAndPlayable>();
            if(detectables != null)
            {
                foreach (DetectableAndPlayable detAndPlay in detectables)
                {
                    detAndPlay.enabled = false;
                }
            }
    

            // The lambda captures newFurn, so each button creates its own item.
            g.GetComponent<Button>().onClick.AddListener(() => CreateO(newFurn));

            // Needs a SpriteRenderer on furn.
            g.GetComponent<Button>().image.sprite = newFurn.GetComponent<SpriteRenderer>().sprite;
            //Images are not **usually** square, so we need to not show this way.
            g.GetComponentInChildren<UnityEngine.UI.Image>().preserveAspect = true;

            GameObject pic = null;
            Transform[] trans = g.transform.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in trans)
            {
                if (t.gameObject.name == "ObjectPicture")
                {
                    pic = t.gameObject;
                }
            }
            // Without a child named ObjectPicture the method stops here: the button is not
            // parented, paged or listed, and furn is not added to Furniture.
            if (pic == null)
            {
                return;
            }
            //Images are not **usually** square, so we need to not show this way.
            pic.GetComponentInChildren<UnityEngine.UI.Image>().preserveAspect = true;

            newFurn.transform.SetParent(g.transform);


            if (newFurn.GetComponent<AdjustableObject>() == null)
            {
                newFurn.AddComponent<AdjustableObject>();
            }
            newFurn.GetComponent<AdjustableObject>().book = this;

            // furn is now a child of g, so this holds when furn or the button carries a
            // DetectableAndPlayable, and the picture is then shrunk to 0.75 in x and y.
            if (g.GetComponentInChildren<DetectableAndPlayable>() != null)
            {
                pic.GetComponentInChildren<Transform>().localScale = new Vector3(0.75f, 0.75f, 1f);
            }
            // Buttons start hidden under objectPanel until goToPage shows their page.
            g.transform.SetParent(objectPanel);
            g.SetActive(false);
            if (characterBook)
            {
                characterPages[characterPages.Count - 1].Add(g.transform);
            }
            else
            {
                pages[pages.Count - 1].Add(g.transform);
            }
            this.Furniture.Add(newFurn);
            g.transform.localScale = new Vector3(1f, 1f, 1f);
            if (characterBook)
                allCharactersInBook.Add(g.transform);
            else
                allObjectsInBook.Add(g.transform);
        }
    }

    private void removeAllFromCurrentPage()
    {
    }



    /// <summary>
    /// Hides object buttons and shows the first character page directly, without goToPage or
    /// pagesOn; needs at least one character page.
    /// </summary>
    public void SwitchToCharacters()
    {
        foreach(Transform t in allObjectsInBook)
        {
           t.gameObject.SetActive(false);
        }
        foreach (Transform t in characterPages[0])
        {
            t.gameObject.SetActive(true);
        }
        pageButtons.gameObject.SetActive(false);
        totalPageNum = characterPages.Count;
    }

    public void SwitchToObjects()
    {
        foreach (Transform t in allCharactersInBook)
        {
            t.gameObject.SetActive(false);
        }
        // Shows the current objects page only if that index exists.
        if(pages.Count > currentPageNum)
        foreach (Transform t in pages[currentPageNum])
        {
            t.gameObject.SetActive(true);
        }
        pageButtons.gameObject.SetActive(true);
        totalPageNum = pages.Count;
    }

    /// <summary>
    /// Button callback that discards CreateObject's return value.
    /// </summary>
    public void CreateO(GameObject g)
    {
        CreateObject(g);
    }

    /// <summary>
    /// Puts a new instance of g's resource into the tube, destroying any pending one. The new
    /// object gets the next free name, furnitureParent as parent, enabled DetectableAndPlayable
    /// scripts, four hidden corner handles from its bounds, z = maxZ at creatorPos, and a
    /// GenericObjectActions whose reference name the tube's InputField shows. inTube lets Update
    /// pin it and GrabbedGO release it.
    /// </summary>
    public GameObject CreateObject(GameObject g, bool fromBook = true)
    {
        if (created != null)
            Destroy(created);

        created = GameControl.instance.resources.CreateGameObject(g.name);
        if (created.GetComponent<AdjustableObject>() == null)
        {
            created.AddComponent<AdjustableObject>();
        }
        created.GetComponent<AdjustableObject>().book = this;

        //SET SCALE
        Vector3 scale = g.transform.localScale;
        // Doubled for book items; this scale is used only by the collider fallback bounds below.
        if (fromBook)
            scale *= 2;

        //SET NAME
        int j = 1;
        // Smallest free suffix: if Chair(1) and Chair(2) are in usedNames, j runs to 3 and the
        // name becomes Chair(3).
        string desiredName = created.name.Replace("(Clone)", string.Empty) + "(" + j + ")";
        while (usedNames.Contains(desiredName))
        {
            j += 1;
            desiredName = created.name.Replace("(Clone)", string.Empty) + "(" + j + ")";
        }
        // Reserved at once, so another CreateObject before placement skips this name.
        usedNames.Add(desiredName);
        created.name = desiredName;


        //PARENT IT
        created.transform.parent = furnitureParent;

        //SET RENDERED AND PLAYABLE
        
        DetectableAndPlayable[] detectables = created.GetComponentsInChildren<DetectableAndPlayable>();
        if (detectables != null)
        {
            foreach (DetectableAndPlayable detAndPlay in detectables)
            {
                detAndPlay.enabled = true;
            }
        }

        //CALCULATE BOUNDS
        Bounds b = new Bounds();
        holding = true;
        BoxCollider2D col = created.GetComponent<BoxCollider2D>();
        // Bounds come from the BoxCollider2D, or, when those have zero width, from its size times
        // scale at the object's position, or else from the SpriteRenderer. With none of these, b
        // stays a zero box at the origin.
        if (col != null)
        {
            b = col.bounds;
            if (b.size.x == 0)
            {
                b = new Bounds(created.transform.position, new Vector2(col.size.x * scale.x, col.size.y * scale.y));
            }
        }
        else
        {
            SpriteRenderer sr = created.GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                b = sr.bounds;
            }
        }

        //LOCATE CORNERS
        Vector3 min = b.min;
        Vector3 max = b.max;
        // Corners in order: (min x, min y), (max x, min y), (min x, max y), (max x, max y).
        for (int corn = 0; corn < 4; corn++)
        {

            GameObject c = Instantiate(cornerPrefab);
            Vector3 r = new Vector3(0, 0, 0.01f);

            if (corn == 0)
            {
                r.x = min.x;
                r.y = min.y;
            }
            if (corn == 1)
            {
                r.x = max.x;
                r.y = min.y;
            }
            if (corn == 2)
            {
                r.x = min.x;
                r.y = max.y;
            }
            if (corn == 3)
            {
                r.x = max.x;
                r.y = max.y;
            }



            // World position is set before parenting, and assigning parent keeps world position;
            // only local z is then forced to -0.005.
            c.transform.position = r;
            c.transform.parent = created.transform;
            c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, -0.005f);
            c.SetActive(false);

        }

        diff = Vector3.zero;
        // Moved after the corners are attached, so the corners follow the object.
        created.transform.position = new Vector3(creatorPos.transform.position.x, creatorPos.transform.position.y, maxZ);


        // Shows the tube panel that creatorPos sits in.
        creatorPos.transform.parent.gameObject.SetActive(true);


        created.SetActive(true);

        created.GetComponent<AdjustableObject>().enabled = true;
        created.GetComponent<AdjustableObject>().inTube = true;
        GenericObjectActions actions = created.AddComponent<GenericObjectActions>();
        // Component.name is the GameObject's name, so the reference name defaults to the generated
        // name, such as Chair(1).
        actions.refrenceName = actions.name;
        creatorPos.transform.parent.GetComponentInChildren<InputField>().text = actions.name;
        // Kept so SetRefrenceNameInTube can rename the object until GrabbedGO clears it when the
        // object leaves the tube.
        heldObjectsActions = actions;
        return created;
    }
    GenericObjectActions heldObjectsActions;
    public void SetRefrenceNameInTube(string nam)
    {
        // Does nothing once the object has left the tube.
        if(heldObjectsActions != null)
            heldObjectsActions.refrenceName = nam;
    }

    /// <summary>
    /// Discards the pending tube object.
    /// </summary>
    public void ClosedPanel()
    {
        if (created != null)
        {
            Destroy(created);
        }
    }


    /// <summary>
    /// Adds four hidden corner handles to subject from its bounds, using its own scale, not
    /// doubled, for the collider fallback. Sprites are flipped per corner: x at (min, min), x and y
    /// at (min x, max y), y at (max, max), none at (max x, min y). cornerPrefab must have a
    /// SpriteRenderer.
    /// </summary>
    public void AddCornerHandles(GameObject subject)
    {
        Vector3 scale = subject.transform.localScale;
        Bounds b = new Bounds();
        BoxCollider2D col = subject.GetComponent<BoxCollider2D>();
        if (col != null)
        {
            b = col.bounds;
            if (b.size.x == 0)
            {
                b = new Bounds(subject.transform.position, new Vector2(col.size.x * scale.x, col.size.y * scale.y));
            }
        }
        else
        {
            SpriteRenderer sr = subject.GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                b = sr.bounds;
            }
        }
        Vector3 min = b.min;
        Vector3 max = b.max;
        for (int corn = 0; corn < 4; corn++)
        {

            GameObject c = Instantiate(cornerPrefab);
            Vector3 r = new Vector3(0, 0, 0.01f);

            if (corn == 0)
            {
                r.x = min.x;
                r.y = min.y;
                c.GetComponent<SpriteRenderer>().flipX = true;
            }
            if (corn == 1)
            {
                r.x = max.x;
                r.y = min.y;
            }
            if (corn == 2)
            {
                r.x = min.x;
                r.y = max.y;
                c.GetComponent<SpriteRenderer>().flipX = true;
                c.GetComponent<SpriteRenderer>().flipY = true;
            }
            if (corn == 3)
            {
                r.x = max.x;
                r.y = max.y;
                c.GetComponent<SpriteRenderer>().flipY = true;
            }



            c.transform.position = r;
            c.transform.parent = subject.transform;
            c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, -0.005f);
            c.SetActive(false);

        }

    }

    /// <summary>
    /// Case-insensitive prefix match over the current tab's full list. Backgrounds match by button
    /// name, which is the sprite name. Objects and characters match by the name of the first
    /// AdjustableObject under the button, inactive ones included, and buttons without one never
    /// match.
    /// </summary>
    public List<Transform> ObjectsStartingWithString(string start)
    {
        List<Transform> sames = new List<Transform>();
        List<Transform> originals = allObjectsInBook;
        if (pagesOn == BookIn.Background)
        {
            originals = allBackgrounds;
        }
        if (pagesOn == BookIn.Character)
        {
            originals = allCharactersInBook;
        }
        foreach (Transform go in originals)
        {
            if (pagesOn == BookIn.Background)
            {
                if (go.name.ToLower().StartsWith(start.ToLower()))
                {
                    sames.Add(go);
                }
            }
            else
            {
                AdjustableObject child = go.GetComponentInChildren<AdjustableObject>(true);
                if (child != null)
                {
                    if (child.name.ToLower().StartsWith(start.ToLower()))
                    {
                        sames.Add(go);
                    }
                }
            }
        }
        return sames;
    }


    /// <summary>
    /// Static counterpart of CreateObject. It finds the prefab through AllSceneProps by g's name
    /// without (Clone), trying characters first, instantiates it at g's position under
    /// furnitureParent and leaves its AdjustableObject disabled and out of the tube. It picks a
    /// free numbered name but does not add that name to usedNames.
    /// </summary>
    public static GameObject CreateLoadedObject(GameObject g, Transform furnitureParent, bool fromBook = true)
    {
        GameObject loaded;
        if (!AllSceneProps.getCharacter(g.name.Replace("(Clone)", string.Empty), out loaded))
        {
            AllSceneProps.getFurniture(g.name.Replace("(Clone)", string.Empty), out loaded);
        }
        Vector3 scale = g.transform.localScale;
        if (fromBook)
            scale *= 2;
        // Instantiate appends (Clone), which the naming below strips.
        GameObject created = Instantiate(loaded);

        //SET NAME
        int j = 1;
        string desiredName = created.name.Replace("(Clone)", string.Empty) + "(" + j + ")";
        while (usedNames.Contains(desiredName))
        {
            j += 1;
            desiredName = created.name.Replace("(Clone)", string.Empty) + "(" + j + ")";
        }
        created.name = desiredName;


        //PARENT IT
        created.transform.parent = furnitureParent;

        //SET RENDERED AND PLAYABLE

        DetectableAndPlayable[] detectables = created.GetComponentsInChildren<DetectableAndPlayable>();
        if (detectables != null)
        {
            foreach (DetectableAndPlayable detAndPlay in detectables)
            {
                detAndPlay.enabled = true;
            }
        }

        //CALCULATE BOUNDS
        Bounds b = new Bounds();
        BoxCollider2D col = created.GetComponent<BoxCollider2D>();
        if (col != null)
        {
            b = col.bounds;
            if (b.size.x == 0)
            {
                b = new Bounds(created.transform.position, new Vector2(col.size.x * scale.x, col.size.y * scale.y));
            }
        }
        else
        {
            SpriteRenderer sr = created.GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                b = sr.bounds;
            }
        }
        created.transform.position = g.transform.position;
        created.SetActive(true);

        // Needs an AdjustableObject on the prefab, since none is added here.
        created.GetComponent<AdjustableObject>().enabled = false;
        created.GetComponent<AdjustableObject>().inTube = false;
        return created;
    }

    /// <summary>
    /// Steps by 1, or by 3 when extended, and wraps to 0 past the end. Example: 7 pages, current 5,
    /// extended: 8 is clamped to 7, which is not below 7, so it wraps to 0; unextended, 6 becomes 7
    /// and also wraps to 0.
    /// </summary>
    public void NextPage()
    {
        if (!extended)
        {
            currentPageNum += 1;
        }
        else
        {
            currentPageNum += 3;
            if (currentPageNum > totalPageNum)
            {
                currentPageNum = totalPageNum;
            }
        }
        if (currentPageNum >= totalPageNum)
        {
            currentPageNum = 0;
        }
        RefreshPage();
    }

    /// <summary>
    /// Shows currentPageNum of the page set for the active tab.
    /// </summary>
    public void RefreshPage()
    {
        if (pagesOn == BookIn.Object)
        {
            goToPage(currentPageNum, pages);
        }
        if (pagesOn == BookIn.Background)
        {
            goToPage(currentPageNum, backgroundPages);
        }
        if (pagesOn == BookIn.Character)
        {
            goToPage(currentPageNum, characterPages);
        }
    }

    /// <summary>
    /// From page 0 it first jumps to totalPageNum, so the step lands on the last page, or the last
    /// three when extended, then clamps at 0. Example: 7 pages, current 0 gives 7-1 = 6, or 7-3 = 4
    /// showing pages 4 to 6; from 2 extended, -1 clamps to 0.
    /// </summary>
    public void PreviousPage()
    {
        if (currentPageNum == 0)
        {
            currentPageNum = totalPageNum;
        }
        if (!extended)
        {
            currentPageNum -= 1;
        }
        else
        {
            currentPageNum -= 3;
        }
        if (currentPageNum < 0)
        {
            currentPageNum = 0;
        }
        RefreshPage();
    }

    /// <summary>
    /// Remainder that is never negative for positive m: mod(-1, 7) = (-1 + 7) % 7 = 6.
    /// </summary>
    int mod(int x, int m)
    {
        return (x % m + m) % m;
    }

    /// <summary>
    /// Starts a drag of f: records f's and the mouse's start positions for FixedUpdate, sets
    /// grabbing and grabbed, hides the previous focus's circle children and makes f the focus. A
    /// tube object is first moved under the mouse (less diff), has its name registered and leaves
    /// the tube, and the tube panel is hidden. The flag decides whether the contents panel is
    /// rebuilt now and, through updateLayerPanel, at the next placement.
    /// </summary>
    public void GrabbedGO(GameObject f, bool updateLayrPanel = true)
    {

        startPos = f.transform.position;
        mStartPos = mouse.position;
        if (f.GetComponent<AdjustableObject>().inTube)
        {
            // Example: mouse at (2, 3), diff zero and z -5 put the object at (2, 3, -5), which
            // also becomes startPos.
            Vector3 oldPos = new Vector3(mStartPos.x,mStartPos.y, f.transform.position.z);
            Vector3 final = oldPos - new Vector3(diff.x, diff.y, 0f);
            f.transform.position = final;
            startPos = final;
            usedNames.Add(f.name);
            f.GetComponent<AdjustableObject>().inTube = false;
            creatorPos.transform.parent.gameObject.SetActive(false);
            heldObjectsActions = null;
        }




        grabbing = true;

        grabbed = true;

        if (grabbedGO != null)
        {
            for (int j = 0; j < grabbedGO.transform.childCount; j++)
            {
                GameObject child = grabbedGO.transform.GetChild(j).gameObject;
                if (child.CompareTag("circle"))
                {
                    child.SetActive(false);
                }
            }
        }
        grabbedGO = f;


        //But updating the scene object list on each frame that an object is dragging is extremely expensive
        if(updateLayrPanel)
         UpdateSceneContentsList();
        this.updateLayerPanel = updateLayrPanel;


    }

    /// <summary>
    /// Moves focus to newGrabbed and hides the old focus's circle children, without touching drag
    /// state or showing new handles.
    /// </summary>
    public void ChangeGrabbed(GameObject newGrabbed)
    {
        if (grabbedGO != null)
        {
            for (int j = 0; j < grabbedGO.transform.childCount; j++)
            {
                GameObject child = grabbedGO.transform.GetChild(j).gameObject;
                if (child.CompareTag("circle"))
                {
                    child.SetActive(false);
                }
            }
        }
        grabbedGO = newGrabbed;
    }

    /// <summary>
    /// A locked axis is kept fixed by FixedUpdate while dragging.
    /// </summary>
    public void LockX(bool b)
    {
        xLock = b;
    }

    public void LockY(bool b)
    {
        yLock = b;
    }

    /// <summary>
    /// Flips grabbing, which gates FixedUpdate's drag and the mouse-up placement in Update.
    /// </summary>
    public void Grabbing()
    {
        grabbing = !grabbing;
    }

    /// <summary>
    /// Forces adjust mode off and hides every scene object's circle-tagged children.
    /// </summary>
    public void ResetAdjust()
    {
        adjust = false;
        adjustText.text = "Adjust";
        foreach (GameObject c in sceneGOs)
        {
           
         for (int j = 0; j < c.transform.childCount; j++)
            {
                GameObject child = c.transform.GetChild(j).gameObject;
                if (child.CompareTag("circle"))
                {
                        child.SetActive(adjust);
                }
            }
        }
    }

    /// <summary>
    /// Toggles adjust mode: the label reads Add... while adjusting and Adjust otherwise, and every
    /// scene object's circle children follow the new state.
    /// </summary>
    public void Adjusting()
    {
        adjust = !adjust;
        if (adjust)
        {
            adjustText.text = "Add...";
        }
        else
        {
            adjustText.text = "Adjust";
        }
        foreach (GameObject c in sceneGOs)
        {
            for (int j = 0; j < c.transform.childCount; j++)
            {
                GameObject child = c.transform.GetChild(j).gameObject;
                if (child.CompareTag("circle"))
                {
                  
                    child.SetActive(adjust);
                }
            }
        }
    }

	/// <summary>
	/// Shows page i and, when extended, pages i+1 and i+2; every other page in pgs is hidden.
	/// Example: extended with i = 3 of 7 shows pages 3, 4 and 5; with i = 5 only 5 and 6 exist to
	/// show.
	/// </summary>
	public void goToPage(int i, List<List<Transform>> pgs)
    {
        for (int j = 0; j < pgs.Count; j++)
        {
            List<Transform> pg = pgs[j];
            bool turnOn = i == j;
            if (extended)
            {
                if (j == i + 1 || j == i + 2)
                {
                    turnOn = true;
                }
            }
            foreach (Transform t in pg)
            {
                t.gameObject.SetActive(turnOn);

            }

        }
        pagesSeen = pgs.ToDisplayable();
    }

    /// <summary>
    /// Repacks the current tab's page set into pages of 10, from objects or, when that is null,
    /// from its own contents. Example: 23 items give pages of 10, 10 and 3; 10 items give one page;
    /// none gives a single empty page. totalPageNum follows, and the current page is shown, or page
    /// 0 if currentPageNum is out of range.
    /// </summary>
    public void ReassignPages(List<Transform> objects = null)
    {

        int newObjectsPerLine = 0;
        int newObjectsPerPage = 0;
        List<List<Transform>> replacePage = new List<List<Transform>>();

        
        if (pagesOn == BookIn.Character)
        {
            replacePage = characterPages;
        }
        if (pagesOn == BookIn.Object)
        {
            replacePage = pages;
        }
        if (pagesOn == BookIn.Background)
        {
            replacePage = backgroundPages;
        }


        // Copied before the Clear below, because replacePage is the field's own list and clearing
        // it would empty the source.
        List<Transform> orderedObjects = new List<Transform>(replacePage.Condense());
        List<Transform> toAdd = new List<Transform>();









        if (objects == null)
        {
            objects = orderedObjects;
        }



        int objectsPerPage = 10;

        replacePage.Clear();
        // A page is flushed only when the next item arrives, so the last group is always added
        // after the loop and is empty only when objects is.
        foreach (Transform g in objects)
        {
            if (newObjectsPerPage >= objectsPerPage)
            {
                replacePage.Add(new List<Transform>(toAdd));
                toAdd = new List<Transform>();
                newObjectsPerPage = 0;
            }
            toAdd.Add(g);
            newObjectsPerPage += 1;
        }
        replacePage.Add(toAdd);
        totalPageNum = replacePage.Count;
        // Can leave currentPageNum equal to Count; the check below then shows page 0 instead.
        if (currentPageNum > replacePage.Count)
        {
            currentPageNum = replacePage.Count;
        }

        // Stores a new outer list, while the inner page lists stay shared with replacePage.
        if (pagesOn == BookIn.Character)
        {
            characterPages = new List<List<Transform>>(replacePage);
        }
        if (pagesOn == BookIn.Object)
        {
            pages = new List<List<Transform>>(replacePage);
        }
        if (pagesOn == BookIn.Background)
        {
            backgroundPages = new List<List<Transform>>(replacePage);
        }




        if (currentPageNum < replacePage.Count)
        {
            goToPage(currentPageNum, replacePage);
        }
        else
        {
            goToPage(0, replacePage);
        }
    }


    /// <summary>
    /// The tab methods set this grid's cell height to 55 for objects and characters and to 38 for
    /// backgrounds.
    /// </summary>
    public GridLayoutGroup layout;

}

using UnityEngine;

public class ActionStickerPanel : MonoBehaviour
{

    GameObject target;
    GameObject actionID;
    GameObject param;

    // Use this for initialization
    void Start()
    {

        // Find indidual parts of this panel(they are children, gameobjects, and not prefabs)
        target = transform.Find("ActionObject").gameObject;
        actionID = transform.Find("ActionIndex").gameObject;
        param = transform.Find("ActionParams").gameObject;


    }
}

using UnityEngine;

public class SetRes : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        Screen.SetResolution(960, 540, false);
    }

    // Update is called once per frame
    void Update()
    {

    }

}

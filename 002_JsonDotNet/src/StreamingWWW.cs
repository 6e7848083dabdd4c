using UnityEngine;

public class StreamingWWW : MonoBehaviour
{

    public string folder;
    WWW www;
    bool once;

    // Use this for initialization
    void Start()
    {
        www = new WWW(Application.streamingAssetsPath + "/" + folder);
        once = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (www.isDone && once)
        {
            Debug.Log(www.text + "went");
            once = false;
        }
    }
}

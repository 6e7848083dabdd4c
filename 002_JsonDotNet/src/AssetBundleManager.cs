using UnityEngine;


public class AssetBundleManager : MonoBehaviour 
{
    private string[] bundles;
    public AssetBundle ab;
    // Use this for initialization
    void Start() 
    {

    }

    // Update is called once per frame
    void Update()
    {
        bundles = ab.GetAllAssetNames();
        foreach (string str in bundles)
        {
            Debug.Log(str);
        }
    }
}

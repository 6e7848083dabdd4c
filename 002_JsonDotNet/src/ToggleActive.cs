using UnityEngine;

public class ToggleActive : MonoBehaviour
{
    bool active;
    // Use this for initialization
    void Start()
    {
        active = gameObject.activeInHierarchy;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Toggle()
    {
        active = !active;
        gameObject.SetActive(active);
    }
}

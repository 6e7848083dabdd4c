using UnityEngine;
using UnityEngine.UI;

public class IfSticker : MonoBehaviour
{
    // face text boxes
    public Text faceVar1;
    public Text faceVar2;
    public Text faceVar3;
    public Text faceVar4;

    public Text faceCondition1;
    public Text faceCondition2;

    public Text faceConnector;

    // sticker text boxes
    public Text uiVar1;
    public Text uiVar2;
    public Text uiVar3;
    public Text uiVar4;

    public Text uiCond1;
    public Text uiCond2;

    public Text uiConnect;

    // input fields
    public InputField left1;
    public InputField right1;
    public InputField left2;
    public InputField right2;



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Shows a speech bubble for a clicked NPC with IMGUI. Arrow buttons page through a fixed five-line
 * dialog, page two offers three colour buttons, and a click outside the bubble closes it and
 * resets it to page one. Update tracks the NPC's screen position each frame, and OnGUI places the
 * bubble from it and draws a GL triangle from the bubble toward the NPC.
 */
using UnityEngine;

public class NPCBossScript : MonoBehaviour {

    public int bubbleWidth;
    public int bubbleHeight;
    public int offsetX;
    public int offsetY;
    public Material mat;
    public GUISkin guiSkin;
    public int triangleTop;
    public int triangleRight;
    public int triangleWidth;
    public int triangleHeight;

    private string[] dialog;
    private int dialogPointer;
    private Vector3 onScreenPos;
    private Vector3 guiPos;
    private bool displayDialog;
    private Rect bubbleRect;
    private Rect questionRect;

    // Use this for initialization
    void Start() {
        onScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        dialog = new string[5];
        dialog[0] = "1: You can add any GUI element here, ...";
        dialog[1] = "2: Select a color";
        dialog[2] = "3: This is a sentence. This is a sentence. This is a sentence. This is a sentence. This is a sentence. This is a sentence.";
        dialog[3] = "4: ....";
        dialog[4] = "5: ABCDE!@#$%^&*()";
        dialogPointer = 0;
        displayDialog = false;
        questionRect = new Rect(10, 10, 180, 65);
    }

    // Update is called once per frame
    void Update() {
        // update position while camera move
        onScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        // The bubble's corner is offset left by half its width and up by half its height, in
        // screen pixels with y up.
        guiPos = onScreenPos + new Vector3(-bubbleWidth / 2, bubbleHeight / 2, 0);
    }

    void OnGUI() {
        if (!displayDialog) return;
        // make sure speak bubble is on the screen
        if (guiPos.x + offsetX + bubbleWidth > Screen.width) {
            guiPos = new Vector3(Screen.width - bubbleWidth - offsetX, guiPos.y, guiPos.z);
        }

        // GUI rects use y down, so screen y is turned around by subtracting it from Screen.height.
        bubbleRect = new Rect(guiPos.x + offsetX, Screen.height - guiPos.y + offsetY, bubbleWidth, bubbleHeight);
        GUI.BeginGroup (bubbleRect);

        // basic rect
        GUI.Label(new Rect(0, 0, bubbleWidth, bubbleHeight), string.Empty, guiSkin.customStyles[0]);

        // text view
        GUI.Label(questionRect, dialog[dialogPointer], guiSkin.label);

        // select view
        if (dialogPointer == 1) {
            Rect[] selectList = new Rect[3];
            selectList[0] = new Rect(10, 36, 180, 10);
            selectList[1] = new Rect(10, 53, 180, 10);
            selectList[2] = new Rect(10, 70, 180, 10);
            string[] strList = new string[] {"Red", "Yellow", "Blue"};
            for (int i = 0; i < strList.Length; i++) {
                if (GUI.Button(selectList[i], strList[i], guiSkin.customStyles[1])) {
                    print("your selection : " + i);
                    // A choice only moves to the next page; its index is printed.
                    dialogPointer = dialogPointer + 1;
                }
            }
        }

        // buttons
        GUI.Label(new Rect(10, 10, 180, 65), string.Empty, guiSkin.label);
        // The next button stops on the last page and the previous button stops on the first.
        if (GUI.Button(new Rect(162, 80, 20, 10), string.Empty)) {
            dialogPointer =  dialogPointer == dialog.Length - 1 ? dialogPointer : dialogPointer + 1;
        }
        if (GUI.Button(new Rect(20, 80, 20, 10), string.Empty)) {
            dialogPointer = dialogPointer == 0 ? dialogPointer : dialogPointer - 1;
        }
        GUI.EndGroup ();

        Vector3[] trianglePoints = new Vector3[3];
        // Points are divided by the screen size because GL.LoadOrtho maps 0 to 1 onto the screen,
        // and the tip takes the NPC's screen x.
        trianglePoints[0] = new Vector3((guiPos.x + bubbleWidth - triangleRight + offsetX) / Screen.width,
            (guiPos.y + bubbleHeight + triangleTop + offsetY) / Screen.height,
            0);
        trianglePoints[1] = new Vector3((guiPos.x + bubbleWidth - triangleWidth - triangleRight + offsetX) / Screen.width,
            (guiPos.y + bubbleHeight + triangleTop + offsetY) / Screen.height,
            0);
        trianglePoints[2] = new Vector3((onScreenPos.x) / Screen.width,
            (guiPos.y + bubbleHeight + triangleHeight + triangleTop + offsetY) / Screen.height,
            0);
        drawTriangle(trianglePoints);

        
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, Input.mousePosition.z);
        // A left press outside the bubble closes it and resets the dialog to its first page.
        if (Input.GetMouseButtonDown(0) && !bubbleRect.Contains(mousePos)) {
            displayDialog = false;
            dialogPointer = 0;
        }
    }

    void drawTriangle(Vector3[] trianglePoints) {
        // Pushing and popping the matrix keeps the ortho projection from affecting other
        // rendering, and the material pass is set before drawing.
        GL.PushMatrix();
        mat.SetPass(0);
        GL.LoadOrtho();

        GL.Begin(GL.TRIANGLES);
        {
            GL.Color(new Color(0,1,0.5f,0.5f));
            GL.Vertex3(trianglePoints[0].x, trianglePoints[0].y, trianglePoints[0].z);
            GL.Vertex3(trianglePoints[1].x, trianglePoints[1].y, trianglePoints[1].z);
            GL.Vertex3(trianglePoints[2].x, trianglePoints[2].y, trianglePoints[2].z);
        }
        GL.End();

        GL.PopMatrix();
    }

    void OnMouseDown() {
        if (!displayDialog) {
            displayDialog = true;
        }
    }
}

/*
 * Stores the colour received by OnColorChange and draws it as a hex code beside the screen centre.
 */
using UnityEngine;

public class ExampleColorReceiver : MonoBehaviour {
    private Color color;

    private void OnColorChange(HSBColor color)
    {
        this.color = color.ToColor();
    }

    private void OnGUI()
    {
        Rect rect = Camera.main.pixelRect;

        Rect area = new Rect(rect.center.x + rect.height / 6f + 50, rect.center.y, 100, 100);
        GUI.Label(area, "#" + ToHex(color.r) + ToHex(color.g) + ToHex(color.b));
    }

    private string ToHex(float n)
    {
        // Scales 0–1 to 0–255 and pads to two hex digits, so 0.5 becomes 127, printed "7F".
        return ((int)(n * 255)).ToString("X").PadLeft(2, '0');
    }
}

/*
 * Scales the object uniformly so its sprite covers the main orthographic camera's whole view. A
 * sprite wider than the screen matches its height to the view; a narrower one matches its width.
 */
using UnityEngine;

public class SizeToScreen: MonoBehaviour {
    public SpriteRenderer mySpriteRenderer;

    public void sizeItCorrectly() {
        float srWidth = mySpriteRenderer.sprite.bounds.size.x;
        float srHeight = mySpriteRenderer.sprite.bounds.size.y;
        float srAspect = srWidth / srHeight;

        float newHeight = Camera.main.orthographicSize * 2.0f;
        float newScreenWidth = newHeight / Screen.height * Screen.width;
        float newAspect = newScreenWidth / newHeight;

        float newScaleNumber = 1f;

        // Example: orthographic size 5 gives height 10, and at 1920x1080 the width is 17.78 and
        // the aspect 1.78. A 4x2 sprite (aspect 2) is scaled by 5 to 20x10.
        if (srAspect >= newAspect) {
            newScaleNumber = newHeight / srHeight;
        }
        else {
            newScaleNumber = newScreenWidth / srWidth;
        }

        transform.localScale = newScaleNumber * Vector3.one;
    }
}

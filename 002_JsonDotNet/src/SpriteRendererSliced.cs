/*
 * Draws a nine-sliced background from nine sprites loaded from Resources under the texture's name.
 * It keeps corners and edges at a fixed size while the object is scaled to size. Start records the
 * existing children, builds the 3x3 slices under a new holder, and scales the object while undoing
 * that scale on the recorded children. Every frame the slices are rescaled from the object's lossy
 * scale.
 */
using UnityEngine;

public class SpriteRendererSliced : MonoBehaviour
{

    public Texture2D texture;
    public Color color;
    Transform holder;
    Transform[,] slices;
    Transform[] children;
    public Vector2 size;
    // Use this for initialization
    void Start ()
    {
        // Taken before Setup adds the holder, so the slices are not counter-scaled here.
        children = new Transform[transform.childCount];
        for(int i = 0; i < transform.childCount; i++)
        {
            children[i] = transform.GetChild(i);
        }
        Setup();
        SetScaleForOnlyParent(size.XYSetZ(1));
    }

    void SetScaleForOnlyParent(Vector3 scale)
    {
        transform.localScale = scale;

        foreach(Transform t in children)
        {
            // Size (4,2) gives the original children a scale of (0.25, 0.5), leaving them at their
            // unscaled size.
            t.localScale = new Vector3(1 / transform.localScale.x, 1 / transform.localScale.y, 1);
        }
    }

    void Setup()
    {
        Sprite[] slicedBackground = Resources.LoadAll<Sprite>(texture.name);
        slices = new Transform[3, 3];

        int i = 0;
        int j = 0;
        holder = new GameObject("Slices Holder").transform;

        holder.parent = transform;
        holder.localPosition = Vector3.zero;

        // Sprites fill columns i along each row j. Slice 0,0 sits at (-0.1, 0.1), the top left.
        // More than nine sprites overrun the 3x3 array, and fewer leave empty cells that
        // ScalePieces would dereference.
        foreach(Sprite s in slicedBackground)
        {
            Transform slice = new GameObject("Slice " + i + "," + j).transform;
            slice.parent = holder;
            slice.localPosition = new Vector3(i-1, 2-j-1, 0) * 0.1f;
            slice.localScale = new Vector3(1,1,1);
            SpriteRenderer sliceRenderer = slice.gameObject.AddComponent<SpriteRenderer>();
            sliceRenderer.color = color;
            sliceRenderer.sprite = s;
            slices[i, j] = slice;
            i++;
            if (i >= 3)
            {
                i = 0;
                j++;
            }
        }
    }

    void Update ()
    {
        ScalePieces();
    }

    void ScalePieces()
    {
        for (int y = 0; y < 3; y++)
        {
            for(int x = 0; x < 3; x++)
            {
                Transform currentTransform = slices[x, y];
                // Edge columns get 1/lossy x; the middle gets 1.875 minus that. A lossy x of 4
                // gives 0.25 and 1.625. The y set here is replaced by the row branch below.
                if(x == 0 || x == 2)
                {
                    currentTransform.localScale = new Vector3(1/transform.lossyScale.x, transform.localScale.y,1);
                }
                else
                {
                    currentTransform.localScale = new Vector3(1.875f - 1/transform.lossyScale.x, currentTransform.localScale.y, 1);
                }
                if(y == 0 || y == 2)
                {
                    currentTransform.localScale = new Vector3(currentTransform.localScale.x, 1/transform.lossyScale.y, 1);
                }
                else
                {
                    currentTransform.localScale = new Vector3(currentTransform.localScale.x, 1.875f - 1/transform.lossyScale.y, 1);
                }
            }
        }
    }
}

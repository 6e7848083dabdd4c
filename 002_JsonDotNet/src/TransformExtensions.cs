using UnityEngine;

public static class TransformExtensions
{
    public static Transform TopParent(this Transform t)
    {
        if (t.parent == null)
        {
            return t;
        }
        else
        {
            return t.parent.TopParent();
        }
    }

    public static T GetComponentInClosestParent<T>(this Transform tr)
    {
        T ret = default(T);
        bool found = false;
        while (!found)
        {
            if (tr.GetComponent<T>() != null)
            {
                return tr.GetComponent<T>();
            }

            if (tr.parent == null)
            {
                found = true;
            }
            else
            {
                tr = tr.parent;
            }

        }
		return ret;
    }

    public static Transform FindInAllChildren(this Transform t, string nam)
    {
        Transform tr;
        tr = t.Find(nam);
        if (tr != null)
        {
            return tr;
        }

        for (int i = 0; i < t.childCount; i++)
        {
            tr = t.GetChild(i).FindInAllChildren(nam);

            if (tr != null)
            {
                return tr;
            }
        }

        return null;
    }
}

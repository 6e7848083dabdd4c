/*
 * Extension methods that walk a Transform hierarchy: up to the root, up to the nearest transform
 * holding a component, or down through all descendants by name.
 */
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

    /// <summary>
    /// The search begins with tr itself and returns default(T) when no transform up to the root has
    /// the component.
    /// </summary>
    public static T GetComponentInClosestParent<T>(this Transform tr)
    {
        bool reachedTop = false;
        while (!reachedTop)
        {
            if (tr.GetComponent<T>() != null)
            {
                return tr.GetComponent<T>();
            }

            if (tr.parent == null)
            {
                reachedTop = true;
            }
            else
            {
                tr = tr.parent;
            }

        }
		return default(T);
    }

    /// <summary>
    /// A direct child (or path accepted by Find) wins before any descendant is searched. After
    /// that, each child's subtree is searched fully in order.
    /// </summary>
    public static Transform FindInAllChildren(this Transform t, string name)
    {
        Transform tr;
        tr = t.Find(name);
        if (tr != null)
        {
            return tr;
        }

        for (int i = 0; i < t.childCount; i++)
        {
            tr = t.GetChild(i).FindInAllChildren(name);

            if (tr != null)
            {
                return tr;
            }
        }

        return null;
    }
}

/*
 * Extension helpers for lists: an in-place shuffle, flattening of nested lists, and picking from
 * IndexAndContent choices.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ListExtensions {

    /// <summary>
    /// Fisher–Yates shuffle in place. Each position from the end is swapped with a random index at
    /// or below it, using a new System.Random on every call.
    /// </summary>
    public static void Shuffle<T>(this List<T> list)
    {
        System.Random rng = new System.Random();
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// Flattens the lists in order into a new list: [[1,2],[3]] gives [1,2,3].
    /// </summary>
    public static List<T> Condense<T>(this List<List<T>> list)
    {
        List<T> newList = new List<T>();
        foreach(List<T> fromList in list)
        {
            foreach(T obj in fromList)
            {
                newList.Add(obj);
            }
        }

        return newList;
    }

    /// <summary>
    /// Returns a new list holding only the entries not yet picked. The source list is unchanged.
    /// </summary>
    public static List<IndexAndContent> AvailableChoices(this List<IndexAndContent> list)
    {
        List<IndexAndContent> newList = new List<IndexAndContent>();
        foreach(IndexAndContent ic in list)
        {
            if (!ic.Picked())
            {
                newList.Add(ic);
            }
        }
        return newList;
    }

    /// <summary>
    /// Marks every once-only entry whose content and index both match, duplicates included, and
    /// returns the same list instance.
    /// </summary>
    public static List<IndexAndContent> SetChoiceAsPicked(this List<IndexAndContent> list, IndexAndContent ic)
    {
        foreach (IndexAndContent ic2 in list)
        {
            if (ic2.content == ic.content && ic2.index == ic.index && ic2.once)
            {
                ic2.SetAsPicked();
            }
        }
        return list;
    }
}

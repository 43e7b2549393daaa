using System;
using System.Collections.Generic;
using UnityEngine;

public static class MyExtensions
{
    /// <summary>
    /// IndexOf finds the first match, so with duplicates this is true only if the first occurrence
    /// is last; an empty list never matches.
    /// </summary>
    public static bool IsLast<T>(this List<T> list, T item)
    {
        return list.Count > 0 && list.IndexOf(item) == list.Count - 1;
    }
    
    /// <summary>
    /// Returns a new array one shorter; an empty input throws because the length would be -1.
    /// </summary>
    public static T[] RemoveLast<T>(this T[] array)
    {
        T[] ReturnArr = new T[array.Length - 1];
        for(int i = 0; i < array.Length - 1; i++)
        {
            ReturnArr[i] = array[i];
        }
        return ReturnArr;
    }

    public static T[] RemoveAt<T>(this T[] array, int index)
    {
        T[] ReturnArr = new T[array.Length - 1];

        int j = 0;
        for(int i = 0; i < array.Length; i++)
        {
            // If index is out of range nothing is skipped, so the j guard drops the final element
            // instead.
            if (index == i || j >= ReturnArr.Length)
                continue;

            ReturnArr[j] = array[i];
            j++;
        }

        return ReturnArr;
    }
}

/*
 * Serializable value type holding one letter's name, stored in a word's Letters list.
 */
using UnityEngine;

[System.Serializable]
public struct Letter
{
    public string Name;
    public Letter(string name)
    {
        this.Name = name;
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A map button: shows the map's name and keeps its file.
/// </summary>
public class LevelSelector : MonoBehaviour
{
    public string MapFile;

    public void SetUp(string MapName, string File)
    {
        MapFile = File;
        transform.Find("Text").GetComponent<Text>().text = MapName;
    }
}

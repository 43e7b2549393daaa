using System.IO;
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public RectTransform MapButtonListRT;
    public GameObject PF_MapButton;

    public const float MAP_BUTTON_PADDING_VERTICAL = 10f;
    public const float MAP_BUTTON_PADDING_SIDES = 10f;
    public const float MAP_BUTTON_HEIGHT = 150f;
    string SelectedChapterName = "Icons";

    // Start is called before the first frame update
    private void Start()
    {
        LoadMapFiles();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Builds one button per .txt file in the chapter folder, stacked top to bottom, then resizes
    /// the list panel so it can scroll over all of them.
    /// </summary>
    public void LoadMapFiles()
    {
        string path = Application.streamingAssetsPath + "/Maps/" + SelectedChapterName;
        string[] allTxtFiles = Directory.GetFiles(path, "*.txt");

        // Go through all of the mapfiles in the folder
        for (int i = 0; i < allTxtFiles.Length; i++)
        {
            string file = allTxtFiles[i];
            string fileName = Path.GetFileName(file).Replace(".txt", string.Empty);
            GameObject mapButtonGO = Instantiate(PF_MapButton);
            RectTransform mapButtonRT = mapButtonGO.GetComponent<RectTransform>();
            LevelSelector LS = mapButtonGO.GetComponent<LevelSelector>();

            // Set the button as a child of the MapButtonList panel
            mapButtonRT.SetParent(MapButtonListRT);
            mapButtonRT.localScale = Vector3.one;
            mapButtonRT.rotation = Quaternion.identity;

            // Set its position on the screen
            mapButtonRT.anchoredPosition = new Vector2(0, (-MAP_BUTTON_PADDING_VERTICAL * (i + 1)) - MAP_BUTTON_HEIGHT * i);
            // A negative width in sizeDelta shrinks the button below its anchored width, leaving
            // side padding.
            mapButtonRT.sizeDelta = new Vector2(-MAP_BUTTON_PADDING_SIDES, MAP_BUTTON_HEIGHT);

            // Set up the button component
            LS.SetUp(fileName, file);
        }

        // Set the overall panel to be the scale of all buttons added
        MapButtonListRT.sizeDelta = new Vector2(0, (allTxtFiles.Length * (MAP_BUTTON_HEIGHT + MAP_BUTTON_PADDING_VERTICAL)) + MAP_BUTTON_PADDING_VERTICAL);
    }
}

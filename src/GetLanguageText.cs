/*
 * Sets this object's UI Text once at start from the shared language array by Index.
 */
using UnityEngine;

public class GetLanguageText : MonoBehaviour
{
    public int Index;

    void Start()
    {
        GetComponent<UnityEngine.UI.Text>().text = LanguageTexts.StringArrayBasedOnLanguage[this.Index];
    }
}

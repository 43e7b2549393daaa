/*
 * Builds a row of hint slots from a template object and writes letters into them. ShowHint must
 * run first, since both letter methods index into the Hints array it rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint : MonoBehaviour
{
    [SerializeField]
    GameObject HintObject;
    public RectTransform[] Hints;

    public void ShowHint(int NumberOfLetter)
    {
        if (Hints.Length > 0)
            foreach(RectTransform t in Hints)
            {
                Destroy(t.gameObject);
            }

        // The old objects are queued for destruction above, and the array is replaced so later
        // indexes match only the new slots.
        Hints = new RectTransform[NumberOfLetter];

        for (int i = 0; i < NumberOfLetter; i++)
        {
            GameObject g = Instantiate(HintObject, transform);
            g.transform.localScale = Vector3.one;
            Hints[i] = g.GetComponent<RectTransform>();
            g.SetActive(true);
        }
    }

    public void ShowLetterOnSprite(int Index, string Let)
    {

        Hints[Index].transform.Find("Letter").GetComponent<Text>().text = Let;
    }

    public void ShowLetterOnSprite(string[] hintArray)
    {

        for (int i = 0; i < Hints.Length; i++)
            Hints[i].transform.Find("Letter").GetComponent<Text>().text = hintArray[i];
    }
}

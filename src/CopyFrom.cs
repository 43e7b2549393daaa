/*
 * Copies another Text component's string onto this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyFrom : MonoBehaviour
{
    public Text CopyText;
    private Text MyText;

    private void Start()
    {
        MyText = GetComponent<Text>();
    }

    private void Update()
    {
        MyText.text = CopyText.text;
    }
}

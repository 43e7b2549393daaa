/*
 * Describes one puzzle word with its image, letters, background colour and prefilled hint letters.
 * The constructor and SetupHintArray build the same hint array from 1-based positions, and
 * hexToColor uses HexToInt to turn a six-digit hex string into the background colour.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct Word
{
	public string Name;
	public string MyFileName;
    public int NameLength;
    public Sprite Image;
    public List<Letter> Letters;
    public Color BackColor;
    public bool BossImage;

    public string[] DefaultHint;

    public Word(string name, string myFileName, int nameLength,  List<Letter> letters, int[] defaultHints, Sprite image, string back, bool bossImage)
    {
        this.Name = name;
        this.MyFileName = myFileName;
        this.NameLength = nameLength;
        this.Image = image;
        this.Letters = letters;
        this.BackColor = hexToColor(back);
        this.BossImage = bossImage;

        // The array is sized by NameLength, not Name.Length, so for Name "CAT" and defaultHints
        // {2} the result is {null, "A", null}. Each position must lie in 1..NameLength and within
        // Name, or indexing throws.
        this.DefaultHint = new string[this.NameLength];
        if(defaultHints.Length > 0)
        {
            
            char[] NameChar = this.Name.ToCharArray();
            for (int i = 0; i < defaultHints.Length; i++)
                this.DefaultHint[defaultHints[i] - 1] = NameChar[defaultHints[i] - 1].ToString();
        }
    }

    /// <summary>
    /// This replaces DefaultHint with a newly built array, and because Word is a struct, calling it
    /// on a copy leaves the original unchanged.
    /// </summary>
    public void SetupHintArray(int[] defaultHints)
    {

        this.DefaultHint = new string[this.NameLength];
        if (defaultHints.Length > 0)
        {

            char[] NameChar = this.Name.ToCharArray();
            for (int i = 0; i < defaultHints.Length; i++)
                this.DefaultHint[defaultHints[i] - 1] = NameChar[defaultHints[i] - 1].ToString();
        }
    }

    public static Color hexToColor(string hex)
    {
        // It reads characters 0 to 5 with no leading '#', so "FF8000" gives r = (15 + 15*16)/255 =
        // 1, g = 128/255 ≈ 0.5 and b = 0, and alpha is always 1.
        float r = (HexToInt(hex[1]) + HexToInt(hex[0]) * 16f) / 255f;
        float g = (HexToInt(hex[3]) + HexToInt(hex[2]) * 16f) / 255f;
        float b = (HexToInt(hex[5]) + HexToInt(hex[4]) * 16f) / 255f;
        return new Color { r = r, g = g, b = b, a = 1f };
    }

    //char array to int for 0 to F only
    public static int HexToInt(char hexChar)
    {
        switch (char.ToUpper(hexChar))  //handles lower case too
        {
            case '0':
                return 0;
            case '1':
                return 1;
            case '2':
                return 2;
            case '3':
                return 3;
            case '4':
                return 4;
            case '5':
                return 5;
            case '6':
                return 6;
            case '7':
                return 7;
            case '8':
                return 8;
            case '9':
                return 9;
            case 'A':
                return 10;
            case 'B':
                return 11;
            case 'C':
                return 12;
            case 'D':
                return 13;
            case 'E':
                return 14;
            case 'F':
                return 15;
        }
        // Any character outside 0-9 and A-F returns -1.
        return -1;
    }
}

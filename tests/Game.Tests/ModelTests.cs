/*
 * Checks how Word lays out its hints and parses hex colours, and runs the list and array extension
 * helpers on small inputs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ModelTests
{
    [Fact]
    public void WordPlacesItsDefaultHintsAndParsesItsColour()
    {
        // Hint positions 1 and 3 count from 1: they reveal A at index 0 and P at index 2 of APPLE.
        Word word = new Word("APPLE", "apple", 5, new List<Letter> { new Letter("A") }, new[] { 1, 3 }, null, "FF8000", false);
        Assert.Equal(new[] { "A", null, "P", null, null }, word.DefaultHint);
        Assert.Equal(new Color(1, 128 / 255f, 0, 1), word.BackColor);
        Assert.Equal(word.BackColor, Word.hexToColor("ff8000"));
        // A new call replaces the earlier hints rather than adding to them.
        word.SetupHintArray(new[] { 5 });
        Assert.Equal(new[] { null, null, null, null, "E" }, word.DefaultHint);
        Assert.Equal(-1, Word.HexToInt('G'));
    }

    [Fact]
    public void ListAndArrayHelpers()
    {
        Assert.True(new List<int> { 1, 2, 3 }.IsLast(3));
        // False because 3 also appears first, not only at the end.
        Assert.False(new List<int> { 3, 2, 3 }.IsLast(3));
        Assert.Equal(new[] { 1, 2 }, new[] { 1, 2, 3 }.RemoveLast());
        Assert.Equal(new[] { 1, 3 }, new[] { 1, 2, 3 }.RemoveAt(1));
        // An index past the end removes the last element, as RemoveLast does.
        Assert.Equal(new[] { 1, 2 }, new[] { 1, 2, 3 }.RemoveAt(7));
    }
}

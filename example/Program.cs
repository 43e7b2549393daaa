// The start: does the host's part, as Unity would run the game.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("home");
        Engine.Step(1);
    }
}

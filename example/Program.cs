// The start: does the host's part, as Unity would run the game. It sets the stand-in's paths, loads
// the home scene and takes the player's taps from standard input, one a line:
//   <object path> <method> [arguments]  a button's call, e.g. "Canvas/Packs/EMOJIS ButtonPlay"
//   <script class> <method> [arguments] a static call, e.g. "ConstVariables AddLife 5"
//   wait <seconds>                      lets time pass
// After each line it prints the active scene, the texts shown on the canvas and the saved coins
// and lives.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Application.dataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(AppContext.BaseDirectory, "Data");
        Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_SAVE") ?? Path.Combine(AppContext.BaseDirectory, "Save");
        Scenes.Register();
        SceneManager.LoadScene("home");
        Step(1);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
                Step(seconds);
            else if (words.Length >= 2)
                Tap(words[0], words[1], words.Skip(2).ToArray());
            else if (words.Length == 1)
                Console.WriteLine("Unknown tap: " + line);
            Step(1);
            Print();
        }
    }

    /// <summary>Steps frames for the given time, letting real time pass for downloads.</summary>
    private static void Step(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Engine.Step(0.1f);
            Thread.Sleep(2);
        }
    }

    private static void Tap(string path, string method, string[] arguments)
    {
        string[] parts = path.Split('/', 2);
        Transform found = GameObject.Find(parts[0])?.transform;
        if (found != null && parts.Length == 2)
            found = found.Find(parts[1]);
        Type scriptClass = typeof(ConstVariables).Assembly.GetType(path);
        if (found == null && scriptClass == null)
        {
            Console.WriteLine("Unknown object: " + path);
            return;
        }
        object target = null;
        MethodInfo call = found == null ? Method(scriptClass, BindingFlags.Static, method, arguments.Length) : null;
        foreach (object candidate in found == null ? new object[0] : new object[] { found.gameObject }.Concat(found.gameObject.GetComponents<Component>()))
        {
            if (call == null && (call = Method(candidate.GetType(), BindingFlags.Instance, method, arguments.Length)) != null)
                target = candidate;
        }
        if (call == null)
        {
            Console.WriteLine("Unknown method: " + path + " " + method);
            return;
        }
        try
        {
            object result = call.Invoke(target, call.GetParameters().Select((p, i) => Convert.ChangeType(arguments[i], p.ParameterType)).ToArray());
            if (call.ReturnType != typeof(void))
                Console.WriteLine("= " + Describe(result));
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>A public method of that name taking that many arguments, each of a type a word converts to.</summary>
    private static MethodInfo Method(Type type, BindingFlags kind, string name, int argumentCount)
    {
        return type.GetMethods(BindingFlags.Public | kind).FirstOrDefault(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Length == argumentCount
            && m.GetParameters().All(p => p.ParameterType == typeof(string) || p.ParameterType.IsPrimitive));
    }

    private static string Describe(object value)
    {
        if (value == null || value is string || value.GetType().IsPrimitive)
            return value?.ToString() ?? "null";
        return string.Join(", ", value.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(value)));
    }

    private static void Print()
    {
        Console.WriteLine("-- scene: " + SceneManager.GetActiveScene().name);
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
            PrintTexts(canvas.transform, "Canvas");
        Console.WriteLine("-- Coins: " + PlayerPrefs.GetInt("Coins") + "  GlobleLifes: " + PlayerPrefs.GetInt("GlobleLifes"));
    }

    private static void PrintTexts(Transform parent, string path)
    {
        Text text = parent.GetComponent<Text>();
        if (text != null && text.text != "")
            Console.WriteLine(path + ": " + text.text.Replace("\n", "\\n"));
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).gameObject.activeSelf)
                PrintTexts(parent.GetChild(i), path + "/" + parent.GetChild(i).name);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a test as a fresh run of the game: empty save and data folders, no objects, the scripts'
/// static fields as at the start (as Unity's domain reload does), then the scene loaded.
/// </summary>
public static class Play
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    private static Dictionary<FieldInfo, object> statics;

    public static void Start(string scene)
    {
        Reset();
        Load(scene);
    }

    public static void Reset()
    {
        Application.dataPath = Path.Combine(Root, "Data");
        Application.persistentDataPath = Path.Combine(Root, "Save");
        Environment.SetEnvironmentVariable("STORAGE_BUCKET_FOLDER", Path.Combine(Root, "Bucket"));
        Engine.Reset();
        if (Directory.Exists(Root))
            Directory.Delete(Root, true);
        Directory.CreateDirectory(Root);
        PlayerPrefs.DeleteAll();
        if (statics == null)
        {
            Type[] types = typeof(ConstVariables).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
            foreach (Type t in types)
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            statics = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (var field in statics)
            field.Key.SetValue(null, field.Value);
        Scenes.Register();
    }

    /// <summary>Loads the scene at the end of a frame and steps the next, which starts its scripts.</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(2 * Engine.FrameTime);
    }

    /// <summary>An object under the canvas, inactive ones too.</summary>
    public static Transform Find(string path)
    {
        return GameObject.Find("Canvas").transform.Find(path);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    /// <summary>Steps frames, letting real time pass for background work, until the condition holds.</summary>
    public static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Engine.Step(Engine.FrameTime);
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(condition());
    }

    public static void File(string path, string text = "")
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, path)));
        System.IO.File.WriteAllText(Path.Combine(Root, path), text);
    }
}

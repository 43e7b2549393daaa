// Stand-in for the Unity engine (UnityEngine): saved prefs, paths, resources, web reads, random
// numbers and the log. Not Unity's code; only the members the scripts call. The Application paths
// are settable: that is the host's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Kept in memory; Save writes them to a file under persistentDataPath, read back at start.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
                            prefs[line.Substring(0, line.IndexOf('\t'))] = Uri.UnescapeDataString(line.Substring(line.IndexOf('\t') + 1));
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value.ToString();
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs = new Dictionary<string, string>();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public static class Application
    {
        /// <summary>The game's data folder; Resources/ and StreamingAssets/ lie in it.</summary>
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");

        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Save");

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }
    }

    public static class Resources
    {
        /// <summary>One asset for each file under Resources/&lt;path&gt; in the data path.</summary>
        public static Object[] LoadAll(string path)
        {
            string folder = Path.Combine(Application.dataPath, "Resources", path);
            if (!Directory.Exists(folder))
                return new Object[0];
            return Directory.GetFiles(folder).Select(f => new Object { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    /// <summary>Reads a file URL in the background.</summary>
    public class WWW : IDisposable
    {
        private readonly Task<byte[]> read;

        public WWW(string url)
        {
            read = Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath));
        }

        public bool isDone
        {
            get { return read.IsCompleted; }
        }

        public float progress
        {
            get { return isDone ? 1 : 0; }
        }

        public string error
        {
            get { return read.IsFaulted ? read.Exception.InnerException.Message : null; }
        }

        public byte[] bytes
        {
            get { return read.IsCompletedSuccessfully ? read.Result : new byte[0]; }
        }

        /// <summary>Nothing native to free: the read is managed memory, left to the collector.</summary>
        public void Dispose()
        {
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>From min up to but not including max.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>A device: this stand-in does not vibrate.</summary>
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}

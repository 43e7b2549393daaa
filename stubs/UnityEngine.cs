// Stand-in for the Unity engine (UnityEngine): a plain tree of GameObjects with components, the
// messages Unity sends them and a frame loop, so the game's scripts run outside Unity. It is not
// Unity's code and holds only the members the scripts call; Engine is the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    /// <summary>
    /// Engine keeps a flat list of every GameObject, each with a RectTransform and components, and
    /// steps fixed frames: Start, Update, coroutine resumes, then a pending scene load and queued
    /// destroys. Changes to activity or parent go through Engine.Refresh, which sends Awake,
    /// OnEnable and OnDisable by reflection, and Instantiate goes through Engine.Copy.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Done at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
                Engine.pendingDestroy.Add(obj);
        }

        /// <summary>
        /// Any object gets the flag, though LoadScene checks it only on root objects; Unity warns
        /// instead when the target is not a root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.LiveComponents().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject original works here, as the cast shows; Unity also clones from a
            // component and returns the copy's matching component.
            return (T)(Object)Engine.Copy((GameObject)(Object)original, parent);
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = !ReferenceEquals(a, null) && !a.destroyed, aliveB = !ReferenceEquals(b, null) && !b.destroyed;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; internal set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>An active object with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity reads a name with slashes as a path through the
            // hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken, enabledNow, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine up to its first yield now, then on the engine's frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts even on an inactive object; Unity refuses a coroutine there and logs an
            // error.
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.Resume(coroutine);
            return coroutine;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Follows a path of child names, through inactive children too.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        /// <summary>
        /// The local position is kept as it is; Unity's SetParent keeps the world position by
        /// default.
        /// </summary>
        public void SetParent(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            Engine.Refresh(gameObject);
        }
    }

    /// <summary>Every object's transform; the anchored position is the local position.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Rect rect
        {
            // Unity's rect size equals sizeDelta only when the anchors meet at one point.
            get { return new Rect { size = sizeDelta }; }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // A fixed 0.02 seconds; Unity gives the measured length of the last frame.
            get { return Engine.FrameTime; }
        }
    }

    /// <summary>
    /// The host's part, which no script calls: frames stepped for a given time (Start before the
    /// first Update, Update, coroutines, then destroys and a scene load at the end of the frame).
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene = "", pendingScene;
        internal static int frame, building;
        internal static double now;

        /// <summary>Steps frames until the given time has passed; at least one frame.</summary>
        public static void Step(float seconds)
        {
            double end = now + seconds - FrameTime / 2;
            do
                Frame();
            while (now < end);
        }

        /// <summary>Destroys every object, kept ones too, and stops all coroutines: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
                DestroyNow(g);
            pendingDestroy.Clear();
            coroutines.Clear();
            pendingScene = null;
            activeScene = "";
        }

        private static void Frame()
        {
            frame++;
            now += FrameTime;
            foreach (MonoBehaviour b in LiveComponents().OfType<MonoBehaviour>())
            {
                if (!b.started && b.enabledNow)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in LiveComponents().OfType<MonoBehaviour>())
            {
                if (b.started && b.enabledNow)
                    Send(b, "Update");
            }
            // Any yielded value other than WaitForSeconds or WaitUntil resumes on the next frame,
            // a yielded Coroutine too, which Unity instead waits on until it finishes.
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (c.frame < frame && (c.routine.Current is WaitForSeconds ? now >= c.resumeAt - FrameTime / 2 : !(c.routine.Current is WaitUntil w) || w.predicate()))
                    Resume(c);
            }
            // A scene loads first, so a copy that destroys itself as it wakes there goes in this frame.
            if (pendingScene != null)
                LoadScene();
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        private static void LoadScene()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToArray())
                DestroyNow(g);
            coroutines.RemoveAll(c => c.owner.destroyed);
            activeScene = pendingScene;
            pendingScene = null;
            // Objects of the new scene wake only once the whole scene is built, as in Unity.
            building++;
            try
            {
                SceneManager.sceneLoaded?.Invoke(SceneManager.GetActiveScene(), LoadSceneMode.Single);
            }
            finally
            {
                building--;
            }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
                Refresh(g);
        }

        internal static Component[] LiveComponents()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c.enabledNow).ToArray();
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object and its children become active or not.</summary>
        internal static void Refresh(GameObject g)
        {
            if (building > 0)
                return;
            foreach (Component c in g.components.ToArray())
            {
                if (g.activeInHierarchy && !c.enabledNow && !c.destroyed)
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Send(c, "Awake");
                    }
                    if (g.activeInHierarchy && !c.enabledNow)
                    {
                        c.enabledNow = true;
                        Send(c, "OnEnable");
                    }
                }
                else if (!g.activeInHierarchy && c.enabledNow)
                {
                    c.enabledNow = false;
                    Send(c, "OnDisable");
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        /// <summary>Calls a message method by name, private ones too; an exception is logged, as Unity does.</summary>
        internal static void Send(Component c, string method, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m))
                methods[(c.GetType(), method)] = m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Resume(Coroutine c)
        {
            bool running;
            try
            {
                running = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                running = false;
            }
            coroutines.Remove(c);
            if (!running)
                return;
            c.frame = frame;
            if (c.routine.Current is WaitForSeconds wait)
                c.resumeAt = now + wait.seconds;
            coroutines.Add(c);
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            // Only OnDisable is sent; Unity also sends OnDestroy to a behaviour that was awake.
            if (o is Component c)
            {
                if (c.enabledNow)
                {
                    c.enabledNow = false;
                    Send(c, "OnDisable");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject g = (GameObject)o;
            foreach (Transform child in g.transform.children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component component in g.components.ToArray())
                DestroyNow(component);
            g.transform.parent?.children.Remove(g.transform);
            g.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>Copies an object with its children and components; references inside the copy point into it.</summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy = Clone(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object inCopy))
                            f.SetValue(c, inCopy);
                    }
                }
            }
            copy.transform.SetParent(parent);
            building--;
            Refresh(copy);
            return copy;
        }

        private static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            map[original] = copy;
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                // MemberwiseClone copies every field, private ones too, and shares reference
                // values such as lists with the original; Unity's Instantiate copies serialized
                // fields and gives serialized lists their own copies.
                Component clone = c.Clone();
                clone.gameObject = copy;
                clone.awoken = clone.enabledNow = clone.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.parentTransform = null;
            copy.transform.children = new List<Transform>();
            foreach (Transform child in original.transform.children)
            {
                Transform childCopy = Clone(child.gameObject, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }
    }
}

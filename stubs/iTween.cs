// Stand-in for iTween, a tweening asset for Unity that no registry serves: ValueTo only, run as a
// component on the engine stand-in's frames. Not iTween's code; only the members the scripts call.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    private Hashtable args;
    private float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Goes linearly from "from" to "to" over "time" seconds, calling "onupdate" each frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / Convert.ToSingle(args["time"]), 1);
        object value = args["to"];
        if (t < 1 && args["from"] is Vector2 from)
        {
            Vector2 to = (Vector2)args["to"];
            value = new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t);
        }
        else if (t < 1)
        {
            float from1 = Convert.ToSingle(args["from"]);
            value = from1 + (Convert.ToSingle(args["to"]) - from1) * t;
        }
        Call("onupdatetarget", "onupdate", value);
        if (t < 1)
            return;
        Call("oncompletetarget", "oncomplete", null);
        Destroy(this);
    }

    /// <summary>Calls the method by name on the target's components, the value converted to its parameter type.</summary>
    private void Call(string target, string method, object value)
    {
        if (!(args[target] is GameObject g) || !(args[method] is string name))
            return;
        foreach (Component c in g.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ParameterInfo[] parameters = m?.GetParameters();
            if (m != null)
                m.Invoke(c, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) });
        }
    }
}

// The short host: does the engine's part and nothing more. It sets the data folders, loads the
// first scene from its scene list, runs frames, and takes typed lines in place of touch and screen:
//   click <Component>[#n].<Method> [argument]   calls that handler on the active component (the n-th
//                                           of several, in screen order; else the one opened last)
//   wait <seconds>                          runs frames
//   screen                                  prints the active objects, labels and sprites
//   quit                                    ends it
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
    public const float FrameTime = 0.02f;
    public const string FirstScene = "UserLogin";

    /// <summary>
    /// Sets the folders, points the game's login at the server (a base address such as
    /// http://127.0.0.1:8765/slot/, kept as the PlayerPrefs setting "CheckVerAdd") and starts the
    /// game at its first scene, as the engine would.
    /// </summary>
    public static void Start(string dataPath, string server = null)
    {
        Engine.Reset();
        Application.persistentDataPath = dataPath;
        Application.streamingAssetsPath = Path.Combine(dataPath, "StreamingAssets");
        Directory.CreateDirectory(Application.streamingAssetsPath);
        if (server != null)
        {
            PlayerPrefs.SetString("CheckVerAdd", server.TrimEnd('/') + "/loading2");
            PlayerPrefs.Save();
        }
        Engine.LoadSceneNow(FirstScene);
        Engine.Frame(FrameTime);
    }

    /// <summary>Runs one typed line; false when the game has ended.</summary>
    public static bool Command(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "quit":
                Application.Quit();
                break;
            case "wait":
                Wait(float.Parse(words.Length > 1 ? words[1] : "1", System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "screen":
                output.Write(Screen());
                break;
            case "click":
                output.Write(Click(words.Length > 1 ? words[1] : ""));
                Engine.Frame(FrameTime);
                break;
            default:
                output.WriteLine("unknown command: " + words[0] + " (click, wait, screen, quit)");
                break;
        }
        if (Engine.QuitRequested) PlayerPrefs.Save();
        return !Engine.QuitRequested;
    }

    /// <summary>Runs frames for that many seconds, at the pace of the clock, as the engine does (the server answers meanwhile).</summary>
    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-5f && !Engine.QuitRequested; t += FrameTime)
        {
            Engine.Frame(FrameTime);
            System.Threading.Thread.Sleep((int)(FrameTime * 1000));
        }
    }

    /// <summary>Calls a handler on the active component of that class opened last, as an NGUI button message does.</summary>
    public static string Click(string target)
    {
        string[] parts = target.Split(new[] { ' ' }, 2);
        int dot = parts[0].LastIndexOf('.');
        if (dot < 0) return "click <Component>.<Method> [argument]\n";
        string type = parts[0].Substring(0, dot), method = parts[0].Substring(dot + 1);
        // "Component#n" picks the n-th active one (from 1, in screen order) where several are shown.
        int hash = type.IndexOf('#');
        int nth = hash < 0 ? 0 : int.Parse(type.Substring(hash + 1));
        if (hash >= 0) type = type.Substring(0, hash);
        MonoBehaviour[] found = ActiveComponents().Where(c => c.GetType().Name == type).ToArray();
        MonoBehaviour component = nth > 0 ? found.ElementAtOrDefault(nth - 1) : found.LastOrDefault();
        if (component == null) return "no active " + type + "\n";
        // NGUI sends no message to an object whose collider is off.
        Collider box = component.GetComponent<Collider>();
        if (box != null && !box.enabled) return type + "'s collider is off\n";
        MethodInfo m = null;
        for (Type t = component.GetType(); t != null && m == null; t = t.BaseType)
            m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (parts.Length > 1 ? 1 : 0));
        if (m == null) return "no " + method + " on " + type + "\n";
        // A GameObject argument names the object under the component that was tapped (a button message's sender).
        Type arg = parts.Length > 1 ? m.GetParameters()[0].ParameterType : null;
        object[] args = arg == null ? null : new object[] { arg == typeof(GameObject) ? component.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(g => g.name == parts[1]) : Convert.ChangeType(parts[1], arg) };
        // A tile whose collider is off takes no tap, as NGUI sends none.
        if (args != null && args[0] is GameObject tapped && tapped.GetComponent<BoxCollider>() != null && !tapped.GetComponent<BoxCollider>().enabled)
            return tapped.name + " takes no tap\n";
        try { m.Invoke(component, args); }
        catch (TargetInvocationException e) { return "error: " + e.InnerException + "\n"; }
        return "";
    }

    static System.Collections.Generic.IEnumerable<MonoBehaviour> ActiveComponents()
    {
        foreach (GameObject root in Roots())
            foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>())
                if (c.enabled) yield return c;
    }

    static GameObject[] Roots()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToArray();
    }

    /// <summary>The active objects, indented by depth, with the game's components, labels' text and sprites' names.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Roots()) Print(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        sb.Append(new string(' ', depth * 2)).Append(t.name);
        string[] own = t.GetComponents<MonoBehaviour>().Where(c => !Engine.IsStandIn(c.GetType())).Select(c => c.GetType().Name).ToArray();
        if (own.Length > 0) sb.Append(" [").Append(string.Join(" ", own)).Append(']');
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && label.enabled) sb.Append(" label \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled) sb.Append(" sprite \"").Append(sprite.spriteName).Append('"');
        sb.AppendLine();
        foreach (Transform child in t) Print(child, depth + 1, sb);
    }
}

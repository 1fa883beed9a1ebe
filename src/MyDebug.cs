/*
 * Every call writes to the Unity console. When isDebug is set and a "DebugText" object exists, it
 * caches the template label and the "Debug" grid on first use and adds a label clone. Clicking a
 * clone destroys it and lays the grid out again.
 */
using UnityEngine;

public class MyDebug
{
    public static bool isDebug = true;
    public static UIGrid debug;
    public static GameObject text;
    static UIEventListener.VoidDelegate de;
    public static void Log(object info)
    {
        Debug.Log(info);
        
        if (!isDebug) return;
        if (GameObject.Find("DebugText") == null) return;
        if (text == null)
        {
            text = GameObject.Find("DebugText");
        }
        if (debug == null)
        {
            debug = GameObject.Find("Debug").GetComponent<UIGrid>();
        }
        GameObject newtext = NGUITools.AddChild(debug.gameObject, text.gameObject);
        newtext.GetComponent<UILabel>().text = info.ToString();
        UIEventListener.Get(newtext.gameObject).onClick += DestroyText;
        debug.repositionNow = true;//让显示的信息自动刷新
    }

    public static void DestroyText(GameObject go)
    {
        GameObject.Destroy(go);
        debug.repositionNow = true;
    }
}

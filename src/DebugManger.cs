/*
 * Provides a singleton on-screen log: the first instance to wake becomes instance, and MyDebug
 * clones the template label under this object and asks the grid to lay out again.
 */
using UnityEngine;

public class DebugManger : MonoBehaviour

{
    public UILabel text;
    public UIGrid grid;
    public static DebugManger instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        grid.repositionNow = true;//让显示的信息自动刷新
    }
    public void MyDebug(string info)
    {
        GameObject newtext = NGUITools.AddChild(gameObject, text.gameObject);
        newtext.GetComponent<UILabel>().text = info;
        grid.repositionNow = true;
    }
}

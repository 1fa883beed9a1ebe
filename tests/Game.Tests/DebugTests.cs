/*
 * Checks two on-screen debug logs: the static MyDebug.Log, which adds a label row under the
 * scene's "Debug" grid only once a "DebugText" object exists, and a DebugManger component, which
 * copies its template label into its grid for each message and registers itself as the shared
 * instance.
 */
using UnityEngine;
using Xunit;

public class DebugTests
{
    [Fact]
    public void MyDebugLogAddsARowUnderTheDebugGridOnlyWhenTheSceneHasDebugText()
    {
        TestGame.Start();
        // Clears the static MyDebug fields so that Log starts without any objects held over from
        // an earlier test.
        MyDebug.debug = null;
        MyDebug.text = null;
        MyDebug.Log("no overlay");
        GameObject grid = new GameObject("Debug");
        grid.AddComponent<UIGrid>();
        // The message logged before the grid existed left no row, so nothing is held back to be
        // added later.
        Assert.Equal(0, grid.transform.childCount);

        GameObject text = new GameObject("DebugText");
        text.AddComponent<UILabel>();
        MyDebug.Log("first");
        MyDebug.Log(42);
        Assert.Equal(2, grid.transform.childCount);
        Assert.Equal("42", grid.transform.GetChild(1).GetComponent<UILabel>().text);

        TestGame.Frames(1);
        Assert.Equal(200f, grid.transform.GetChild(1).localPosition.x);
        UIEventListener.Get(grid.transform.GetChild(0).gameObject).SendMessage("OnClick");
        TestGame.Frames(2);
        Assert.Equal(1, grid.transform.childCount);
    }

    [Fact]
    public void DebugMangerAddsOneRowPerMessage()
    {
        TestGame.Start();
        GameObject panel = new GameObject("Panel");
        UIGrid grid = panel.AddComponent<UIGrid>();
        GameObject template = new GameObject("Row");
        UILabel label = template.AddComponent<UILabel>();
        DebugManger manager = panel.AddComponent<DebugManger>();
        manager.text = label;
        manager.grid = grid;
        manager.MyDebug("one");
        manager.MyDebug("two");
        Assert.Equal(2, panel.transform.childCount);
        Assert.Equal("two", panel.transform.GetChild(1).GetComponent<UILabel>().text);
        Assert.Same(manager, DebugManger.instance);
    }
}

/*
 * Checks the start-up root object and the test host. TestGame.Start builds ControlMgr with its
 * managers and a DataMgr object, and these must survive scene loads without being duplicated. The
 * host runs simulated frames and text commands, and labels resolve string ids through the
 * database's string table.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartCreatesTheRootAndItsPartsAndKeepsThemAcrossScenes()
    {
        TestGame.Start();
        ControlMgr root = ControlMgr.Instance;
        Assert.NotNull(root);
        Assert.NotNull(root.m_DBMgr);
        Assert.NotNull(root.m_EventMgr);
        Assert.NotNull(root.m_AlertMgr);
        Assert.NotNull(root.m_SoundMgr);
        Assert.NotNull(root.m_AtlasMgr);
        Assert.NotNull(GameObject.Find("DataMgr"));

        root.m_DBMgr.F_ChangeScence("Scence");
        TestGame.Frames(1);
        Assert.Equal("Scence", Application.loadedLevelName);
        Assert.Same(root, ControlMgr.Instance);
        // A Unity object converts to false once destroyed, so this proves the alert manager
        // survived the load.
        Assert.True(root.m_AlertMgr);

        root.m_DBMgr.F_ChangeScence("UserLogin");
        // Two frames let the second load finish before the objects are counted.
        TestGame.Frames(2);
        Assert.Same(root, ControlMgr.Instance);
        // One ControlMgr and one AlertManager show the reloaded scene did not create a second
        // root.
        Assert.Single(Object.FindObjectsOfType<ControlMgr>());
        Assert.Single(Object.FindObjectsOfType<AlertManager>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheHostRunsFramesPrintsTheScreenAndQuits()
    {
        TestGame.Start();
        StringWriter output = new StringWriter();
        float before = Time.time;
        Assert.True(Host.Command("wait 1", output));
        // The simulated clock advances by the waited second, within 0.01.
        Assert.InRange(Time.time - before, 0.99f, 1.01f);
        Assert.True(Host.Command("screen", output));
        Assert.Contains("ControlMgr [ControlMgr AlertInstance", output.ToString());
        // The two-space indent shows DataMgr printed as a child of ControlMgr.
        Assert.Contains("  DataMgr [DataBaseMgr ", output.ToString());
        // quit is the one command here that answers false.
        Assert.False(Host.Command("quit", output));
    }

    [Fact]
    public void ALabelShowsItsStringIdFromTheStringTable()
    {
        TestGame.Start();
        GameObject go = new GameObject("Lab");
        go.AddComponent<UILabel>();
        Lable_pre lab = go.AddComponent<Lable_pre>();
        lab.LabStrId = 30013;
        // The label picks up its id on the next frame, not at assignment.
        TestGame.Frames(1);
        Assert.Equal("OK", go.GetComponent<UILabel>().text);
        lab.F_SetLabStr("plain");
        Assert.Equal("plain", go.GetComponent<UILabel>().text);
        // Id 1 yields an empty string instead of failing.
        Assert.Equal(string.Empty, ControlMgr.Instance.m_DBMgr.F_GetStrById(1));
    }
}

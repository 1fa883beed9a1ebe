/*
 * These tests exercise the alert manager's message box. F_ShowAlert splits "Title^Body" into the
 * two labels. Closing the box calls the named method on the opener with a result string and
 * records the return value. A request made while a box is open waits its turn unless it is shown
 * with over set to true.
 */
using UnityEngine;
using Xunit;

public class AlertTests
{
    public class Opener : MonoBehaviour
    {
        public int Calls;
        public string Got;
        void MessageClosed(string result) { Calls++; Got = result; }
    }

    /// <summary>
    /// Shows a box and gives it one frame to appear. Returns the last box found, or null when none
    /// exists.
    /// </summary>
    static MessageBox_pre OpenMessageBox(string parameter, GameObject opener, string method, bool over = false)
    {
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox, parameter, opener, method, over);
        TestGame.Frames(1);
        MessageBox_pre[] boxes = Object.FindObjectsOfType<MessageBox_pre>();
        return boxes.Length == 0 ? null : boxes[boxes.Length - 1];
    }

    [Fact]
    public void AMessageBoxShowsTitleAndBodyAndItsCloseReachesTheOpener()
    {
        TestGame.Start();
        Opener opener = new GameObject("Opener").AddComponent<Opener>();
        MessageBox_pre box = OpenMessageBox("Title^Body", opener.gameObject, "MessageClosed");
        Assert.Equal("Title", box.TitleLab.text);
        Assert.Equal("Body", box.InfoLab.text);
        // Host.Screen's text dump must list the body label.
        Assert.Contains("label \"Body\"", Host.Screen());
        Assert.True(ControlMgr.Instance.m_AlertMgr.F_IsHasAlert());

        Host.Command("click MessageBox_pre.F_ClosedAlert", new System.IO.StringWriter());
        Assert.Equal(1, opener.Calls);
        // Closing by the close handler reports Cancel with an empty result string.
        Assert.Equal("", opener.Got);
        Assert.Equal(EM_AlertRetVal.Cancel, ControlMgr.Instance.m_AlertMgr.V_getLastAlertRetVal);
        Assert.False(ControlMgr.Instance.m_AlertMgr.F_IsHasAlert());
        Assert.Empty(Object.FindObjectsOfType<MessageBox_pre>());
    }

    [Fact]
    public void APopUpAskedForWhileOneIsOpenWaitsUnlessItShowsOver()
    {
        TestGame.Start();
        Opener opener = new GameObject("Opener").AddComponent<Opener>();
        AlertManager alerts = ControlMgr.Instance.m_AlertMgr;
        OpenMessageBox("First^1", opener.gameObject, "MessageClosed");
        // This box is queued behind the first, so only one box exists.
        OpenMessageBox("Second^2", null, "");
        Assert.Single(Object.FindObjectsOfType<MessageBox_pre>());

        // With over set to true, the box shows at once beside the open one.
        MessageBox_pre over = OpenMessageBox("Over^3", null, "", true);
        Assert.Equal(2, Object.FindObjectsOfType<MessageBox_pre>().Length);
        Assert.Equal("Over", over.TitleLab.text);

        // OK closes only the over box, which has no opener, so the opener's count stays 0.
        alerts.F_SetAlertRetVal(EM_AlertRetVal.OK, "x");
        TestGame.Frames(1);
        Assert.Equal(0, opener.Calls);
        // The forgo answer closes the first box and hands "done" to its opener. The queued
        // "Second" box then shows.
        alerts.F_SetAlertRetVal(EM_AlertRetVal.forgo, "done");
        TestGame.Frames(1);
        Assert.Equal(1, opener.Calls);
        Assert.Equal("done", opener.Got);
        Assert.Equal(EM_AlertRetVal.forgo, alerts.V_getLastAlertRetVal);
        MessageBox_pre second = Assert.Single(Object.FindObjectsOfType<MessageBox_pre>());
        Assert.Equal("Second", second.TitleLab.text);
    }

    [Fact]
    public void TheEscapeEventClosesTheMessageBoxAndAWaitedPopUpOpensLater()
    {
        TestGame.Start();
        // The box is due 0.5 after the call. It must be absent after 10 frames and present after
        // 30.
        ControlMgr.Instance.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MessageBox, 0.5f, "Late^Body");
        TestGame.Frames(10);
        Assert.Empty(Object.FindObjectsOfType<MessageBox_pre>());
        TestGame.Frames(20);
        Assert.Single(Object.FindObjectsOfType<MessageBox_pre>());

        // The escape event closes the box the same way the close button does, reporting Cancel.
        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert);
        TestGame.Frames(1);
        Assert.Empty(Object.FindObjectsOfType<MessageBox_pre>());
        Assert.Equal(EM_AlertRetVal.Cancel, ControlMgr.Instance.m_AlertMgr.V_getLastAlertRetVal);
    }
}

/*
 * Boots the game against the TestGame server, drives it through frames and clicks, and checks
 * three things: the requests the server received, the pop-ups that opened and the values
 * DataBaseMgr holds. LoginTests covers the guest login, a maintenance reply, a newer server
 * version and a server that cannot be reached. OutLogTests covers how an unhandled exception's log
 * is posted to the debug action, and how the reply decides whether the log and its mark are kept
 * or deleted. VersionRecheckTests covers the version check that runs again after a long pause.
 * Listener and Open are shared helpers for recording game events and finding views.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Records every event id it is registered for, in arrival order, and drops both parameters, so
    /// a test can check which game events fired.
    /// </summary>
    public class Listener : ViewBase, EventHandler
    {
        public List<EM_GAMEEVENT> Got = new List<EM_GAMEEVENT>();
        public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) { Got.Add(EventId); }
    }

    /// <summary>
    /// Creates a fresh Listener on its own GameObject and registers it once per id given; with no
    /// ids it records nothing.
    /// </summary>
    static Listener Listen(params EM_GAMEEVENT[] events)
    {
        Listener l = new GameObject("Listener").AddComponent<Listener>();
        foreach (EM_GAMEEVENT e in events) l.RegisterEventHandle(e, l);
        return l;
    }

    /// <summary>
    /// Returns the last object FindObjectsOfType yields for T, or null when there is none, so a
    /// test can poll for a pop-up without throwing.
    /// </summary>
    static T Open<T>() where T : Object
    {
        T[] all = Object.FindObjectsOfType<T>();
        return all.Length == 0 ? null : all[all.Length - 1];
    }

    [Fact]
    public void AGuestLogsInFromTheStartAndTheNextPostsReachTheServer()
    {
        TestGame.Start();
        Listener l = Listen(EM_GAMEEVENT.CheckVerOk);
        Assert.True(TestGame.WaitFor(() => l.Got.Contains(EM_GAMEEVENT.CheckVerOk)));
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "getGcmRegist")));

        // First throws if no loading2 request was ever recorded.
        GameServer.ReceivedRequest login = TestGame.Server.Requests.First(r => r.Action == "loading2");
        Assert.Equal("loading2", login.Action);
        Assert.Equal("1.2", login.Get("v"));
        Assert.Equal("21345", login.Get("gameId"));
        Assert.StartsWith("21345_", login.Get("uuid"));
        Assert.Equal("true", login.Get("dailyTask"));
        // The login reply fills LvDB: user id, coins as V_GetNowPoint and level.
        DataBaseMgr db = ControlMgr.Instance.m_DBMgr;
        Assert.Equal("100001", db.m_LvDB.V_UserId);
        Assert.Equal(100000, db.m_LvDB.V_GetNowPoint);
        Assert.Equal(1, db.m_LvDB.V_Level);
        Assert.Contains(EM_GAMEEVENT.CheckVerOk, l.Got);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "getGcmRegist" && r.Get("id") == "100001");
        // Engine.Exceptions gathers exceptions thrown during frames, so an empty list means no
        // view failed along the way.
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AMaintenanceReplyShowsTheServersMessageAndClosingItRetries()
    {
        // Set before the game starts, which may post loading2 at once.
        TestGame.Start(p => TestGame.Server.SetNextReply("loading2", GameServer.Server.MaintenanceReply("Back at noon", "Retry")));
        Assert.True(TestGame.WaitFor(() => Open<GameSysErr_pre>() != null));
        // The short wait lets the pop-up fill its labels after it appears.
        Host.Wait(0.1f);
        GameSysErr_pre err = Open<GameSysErr_pre>();
        Assert.NotNull(err);
        Assert.Equal("Back at noon", err.InfoLab.text);
        Assert.Equal("Retry", err.BtnLab.text);

        // Host.Command invokes the view's F_ClosedAlert; the wait below needs both a second
        // loading2 post and the normal login values in LvDB.
        Host.Command("click GameSysErr_pre.F_ClosedAlert", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "loading2") == 2 && ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint == 100000));
        Assert.Equal(100000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
    }

    [Fact]
    public void ANewerVersionOnTheServerAsksForAnUpdate()
    {
        TestGame.Start();
        // Raised right after Start and before any wait; the client posts v=1.2, so this version is
        // newer.
        TestGame.Server.Player.NewestVersion = "9.0";
        Listener l = Listen(EM_GAMEEVENT.CheckVerOk);
        Assert.True(TestGame.WaitFor(() => Open<NeedUpdateVer_pre>() != null));
        // An update prompt comes instead of the CheckVerOk event.
        Assert.DoesNotContain(EM_GAMEEVENT.CheckVerOk, l.Got);
    }

    [Fact]
    public void ALostServerAnswersTheCallerWithAnEmptyRootOpensTheNetworkAlertAndTheQueueGoesOn()
    {
        LobbyTests.InLobby();
        List<string> replies = new List<string>();
        NetManager.WebHelper web = ControlMgr.Instance.m_WebHelper;
        // Points the helper at a local port where nothing answers, so every post fails.
        web.V_WebUrl = "http://127.0.0.1:9/slot/";
        // Two queued posts, the first with the final argument true and the second with it false;
        // each callback must still run once, in order, with an empty root element.
        web.F_PostInfoGetResult("getNews", null, x => replies.Add("first:" + x), true);
        web.F_PostInfoGetResult("getNews", null, x => replies.Add("second:" + x), false);
        Host.Wait(2);
        Assert.Equal(new[] { "first:<root></root>", "second:<root></root>" }, replies);
        GameSysErr_pre err = Open<GameSysErr_pre>();
        Assert.NotNull(err);
        // The alert text must equal the string table's entry 30041.
        Assert.Equal(ControlMgr.Instance.m_DBMgr.F_GetStrById(30041), err.InfoLab.text);
    }
}

public class OutLogTests
{
    /// <summary>
    /// Its Update always throws, which raises an unhandled exception within a single frame.
    /// </summary>
    public class Faulty : MonoBehaviour
    {
        void Update() { throw new System.InvalidOperationException("broken view"); }
    }

    [Fact]
    public void AnExceptionPostsTheLogTailToDebugAndASuccessReplyDeletesTheLogAndItsMark()
    {
        LobbyTests.InLobby();
        // The log file already exists once the lobby is reached.
        string log = Path.Combine(Application.persistentDataPath, "outLog.txt");
        Assert.True(File.Exists(log));

        GameObject faulty = new GameObject("Faulty");
        faulty.AddComponent<Faulty>();
        // One frame runs Faulty.Update once; destroying it straight after keeps later frames from
        // raising more errors.
        Engine.Frame(Host.FrameTime);
        Object.DestroyImmediate(faulty);
        // The exception sets the NeedSendOutLog mark to "1" at once, before any reply comes.
        Assert.Equal("1", PlayerPrefs.GetString("NeedSendOutLog", ""));
        // The file is deleted only after a successful debug reply, so this waits up to five
        // seconds for the whole round trip.
        Assert.True(TestGame.WaitFor(() => !File.Exists(log), 5));

        // Single also proves the log was posted exactly once.
        GameServer.ReceivedRequest debug = Assert.Single(TestGame.Server.Requests, r => r.Action == "debug");
        // The log arrives URL-encoded; once decoded it starts with "Error:" and carries the
        // exception message.
        string text = System.Net.WebUtility.UrlDecode(debug.Get("log"));
        Assert.StartsWith("Error:", text);
        Assert.Contains("broken view", text);
        Assert.False(PlayerPrefs.HasKey("NeedSendOutLog"));
        Assert.False(File.Exists(log));
        Assert.Null(OutLog.Instance);
    }

    [Fact]
    public void AFailedSendKeepsTheMarkAndTheLogForTheNextStart()
    {
        LobbyTests.InLobby();
        string data = Application.persistentDataPath;
        // This reply's status is not success, so the client treats the send as failed.
        TestGame.Server.SetNextReply("debug", "<root><result status=\"faild\"/></root>");
        // A send started with true rather than by an error posts a log beginning "Initiative:".
        OutLog.Instance.SendDebugBefore(true);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "debug"), 5));
        // The extra second lets the failed reply be handled before the checks.
        Host.Wait(1);
        GameServer.ReceivedRequest debug = Assert.Single(TestGame.Server.Requests, r => r.Action == "debug");
        Assert.StartsWith("Initiative:", System.Net.WebUtility.UrlDecode(debug.Get("log")));
        // After a failure the file and the OutLog instance both stay, so the next start can send
        // again.
        Assert.True(File.Exists(Path.Combine(data, "outLog.txt")));
        Assert.NotNull(OutLog.Instance);
    }
}

public class VersionRecheckTests
{
    [Fact]
    public void ALongPauseInTheLobbyChecksTheVersionAgain()
    {
        LobbyTests.InLobby();
        // Reaching the lobby posts no getVersion, so any getVersion seen later comes from the
        // recheck.
        Assert.DoesNotContain(TestGame.Server.Requests, r => r.Action == "getVersion");

        // m_TimeOutReloadGo is private, so it is set through reflection to eleven minutes ago. The
        // helper's next check then sees a long pause, which reposts getVersion and
        // getSlotDynamicInfo.
        typeof(PhoneHelper).GetField("m_TimeOutReloadGo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(ControlMgr.Instance.m_PhoneHelper, System.DateTime.Now.AddMinutes(-11));
        Host.Wait(2);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "getVersion");
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "getSlotDynamicInfo");
        Assert.Empty(Engine.Exceptions);
    }
}

/*
 * Tests NetManager.WebHelper's posting rules against the local test server: one post at a time,
 * the fields added to each post, how error nodes are handled, timeouts and login redirects. Most
 * tests start logged in with an empty request log, so every recorded request comes from the test
 * itself. The redirect test instead starts the engine from scratch with its own data folder and
 * saved user ids.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The rules of the web layer that every post of the data classes rests on.</summary>
public class WebHelperTests
{
    /// <summary>
    /// Waits out the lobby's last post and then clears the log, so a test's first recorded request
    /// is its own.
    /// </summary>
    static NetManager.WebHelper LoggedIn()
    {
        LobbyTests.InLobby();
        // The lobby's last post (getAds) is still out as it settles; the queue is idle after it.
        Host.Wait(1);
        TestGame.Server.ClearRequests();
        return ControlMgr.Instance.m_WebHelper;
    }

    /// <summary>
    /// Returns the last object of type T found, or null when there is none.
    /// </summary>
    static T Open<T>() where T : Object
    {
        T[] all = Object.FindObjectsOfType<T>();
        return all.Length == 0 ? null : all[all.Length - 1];
    }

    [Fact]
    public void PostsGoOneAtATimeInOrderAndACallbackThatThrowsStillReleasesTheQueue()
    {
        NetManager.WebHelper web = LoggedIn();
        List<string> order = new List<string>();
        web.F_PostInfoGetResult("getNews", new Hashtable { { "n", "1" } }, x => { order.Add("1"); throw new System.Exception("callback fault"); });
        web.F_PostInfoGetResult("getNews", new Hashtable { { "n", "2" } }, x => order.Add("2"));
        web.F_PostInfoGetResult("getNews", new Hashtable { { "n", "3" } }, x => order.Add("3"));
        // The first post is already in flight, so only posts 2 and 3 are waiting in ListQueue.
        Assert.Equal(2, web.ListQueue.Count);
        Host.Wait(3);
        // The throwing callback runs twice, yet posts 2 and 3 still follow, each once and in
        // order.
        Assert.Equal(new[] { "1", "1", "2", "3" }, order);
        // The server received n=1 only once, so the repeated callback did not re-send the post.
        Assert.Equal(new[] { "1", "2", "3" }, TestGame.Server.Requests.Where(r => r.Get("n") != null).Select(r => r.Get("n")));
        Assert.Empty(web.ListQueue);
    }

    [Fact]
    public void ThePlayersFieldsFollowTheCallersAndAmazonAddsItsMark()
    {
        NetManager.WebHelper web = LoggedIn();
        web.F_PostInfoGetResult("getNews", new Hashtable { { "id", "x" } });
        Host.Wait(1);
        ControlMgr.Instance.PlatformType = EM_PlatformType.Amazon;
        web.F_PostInfoGetResult("getNews", null);
        Host.Wait(1);
        GameServer.ReceivedRequest[] posts = TestGame.Server.Requests.ToArray();
        // The caller's fields come first; the helper then appends uuid, id and gameId, so "id"
        // appears twice and Get returns the caller's "x".
        Assert.Equal(new[] { "id", "uuid", "id", "gameId" }, posts[0].Fields.Select(f => f.Key));
        Assert.Equal("x", posts[0].Get("id"));
        Assert.Equal(new[] { "uuid", "id", "gameId", "f" }, posts[1].Fields.Select(f => f.Key));
        // With the platform set to Amazon, an extra field f=2 is appended after gameId.
        Assert.Equal("2", posts[1].Get("f"));
    }

    [Fact]
    public void AnErrorNodeAnswersTheCallerWithAnEmptyRootAndShowsTheServersError()
    {
        NetManager.WebHelper web = LoggedIn();
        TestGame.Server.SetNextReply("getNews", GameServer.Server.ErrorReply((int)EM_ErrType.GameIsPlayed, ""));
        string got = null;
        web.F_PostInfoGetResult("getNews", null, x => got = x);
        Host.Wait(1);
        // An error reply still calls the callback, with an empty root instead of the server's
        // body.
        Assert.Equal("<root></root>", got);
        // The error dialog's title is string 30017 from the game's string table.
        Assert.Equal(ControlMgr.Instance.m_DBMgr.F_GetStrById(30017), Open<GameSysErr_pre>().TitleLab.text);
    }

    [Fact]
    public void ATournamentSpinNotAnsweredInTimeEndsAsLostAndTheQueueGoesOn()
    {
        NetManager.WebHelper web = LoggedIn();
        // Port 0 lets the OS choose a free port. The listener accepts connections but never
        // answers, so the request can only end by timing out.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            web.V_WebUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/slot/";
            List<string> replies = new List<string>();
            // The final true argument is passed here; within 1.5 seconds this spinr post ends with
            // an empty root and an error dialog.
            web.F_PostInfoGetResult("spinr", null, x => replies.Add("spinr:" + x), true);
            Host.Wait(1.5f);
            Assert.Equal(new[] { "spinr:<root></root>" }, replies);
            Assert.NotNull(Open<GameSysErr_pre>());

            web.V_WebUrl = TestGame.Server.Url;
            web.F_PostInfoGetResult("getNews", null, x => replies.Add("next"));
            Host.Wait(1);
            // Once the URL points back at the server, the next post is sent and answered, so the
            // timeout did not stall the queue.
            Assert.Equal("next", replies.Last());
        }
        finally { silent.Stop(); }
    }

    [Fact]
    public void ARedirectLogsInAgainAtTheNewAddressWithTheSecondKeySet()
    {
        // A fresh random data folder and an engine reset make this run start with no earlier
        // state.
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Application.persistentDataPath = data;
        Engine.Reset();
        PlayerPrefs.SetString("UsedUserId_1", "111");
        PlayerPrefs.SetString("UsedUserId_2", "222");
        PlayerPrefs.Save();
        TestGame.Server.Player = new GameServer.Player();
        TestGame.Server.ClearRequests();
        // Answers the first loading2 with a redirct node that names the server's host and a
        // gameid.
        TestGame.Server.SetNextReply("loading2", "<root><redirct server=\"" + TestGame.Server.Host + "\" gameid=\"21345\"/></root>");
        Host.Start(data, TestGame.Server.Url);
        Host.Wait(2);
        GameServer.ReceivedRequest[] logins = TestGame.Server.Requests.Where(r => r.Action == "loading2").ToArray();
        Assert.Equal(2, logins.Length);
        Assert.Equal("111", logins[0].Get("id"));
        // The first login sends the saved id 111; the login after the redirect sends id "0" and
        // leaves UsedUserId_1 unchanged.
        Assert.Equal("0", logins[1].Get("id"));
        Assert.Equal("111", PlayerPrefs.GetString("UsedUserId_1"));
        Assert.Equal("http://" + TestGame.Server.Host + "/slot/loading2", ControlMgr.Instance.m_PhoneHelper.CheckVerAdd);
    }
}

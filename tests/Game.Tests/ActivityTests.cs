/*
 * Each test drives the running game against the scripted test server: it seeds a player, waits on
 * scene objects and recorded requests with TestGame.WaitFor, clicks UI handlers through
 * Host.Command, and then checks the client's LevelDB against the server's Player. An activity
 * indicator must be clicked twice. The first click fetches the activity's pictures under
 * "/active/{Eid}_" and closes again. Only a later click opens ActiveInfoBox_pre. Every test ends
 * by requiring that Engine.Exceptions stayed empty.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ActivityTests
{
    [Fact]
    public void TheWinDoubleIndicatorOpensItsActivityWhosePropIsBoughtWithTheWelcomeGiftsDiamonds()
    {
        // Seconds = 3600 starts the countdown just under an hour, which is why the wait below
        // looks for "00:59:". The later asserts tie this activity to prop 1001 at 5 diamonds.
        TestGame.Start(p => p.Activities.Add(new GameServer.Activity { Eid = 7, Type = 10, EventValues = "20_1001,5;13_1;9_1", Seconds = 3600 }));
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectOfType<WinDouble_pre>() != null, 15));
        WinDouble_pre win = Object.FindObjectOfType<WinDouble_pre>();
        // Father being active means the indicator shows. The "00:59:" prefix proves the countdown
        // has started ticking down from 3600.
        Assert.True(TestGame.WaitFor(() => win.Father.activeSelf && win.CoolDown.text.StartsWith("00:59:"), 5));
        // The login carries no diamonds; the welcome gift brings 10 as it is collected.
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        // The balance must start at exactly 0, so that the 10 after the gift and the 5 after the
        // purchase are exact.
        Assert.Equal(0, lv.V_GetNowDaim);
        ControlMgr.Instance.m_DBMgr.m_BagDB.F_GetGiftById(1);
        Assert.True(TestGame.WaitFor(() => lv.V_GetNowDaim == 10, 5));

        // The first opening fetches the activity's pictures and closes; the next shows them.
        Host.Command("click WinDouble_pre.OnClick", TextWriter.Null);
        // Requiring exactly two "/active/7_" requests, together with no open box, pins down that
        // the first click only fetches.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ActiveInfoBox_pre>() == null
            && TestGame.Server.Requests.Count(r => r.Path != null && r.Path.StartsWith("/active/7_")) == 2, 5));
        // The pause lets the fetch settle before the second click, which must find the pictures
        // already there.
        Host.Wait(0.5f);
        Host.Command("click WinDouble_pre.OnClick", TextWriter.Null);
        ActiveInfoBox_pre box = Object.FindObjectOfType<ActiveInfoBox_pre>();
        Assert.NotNull(box);
        Host.Wait(0.2f);
        // An enabled backImg shows that the fetched picture was applied to the box.
        Assert.True(box.backImg.enabled);

        // Its button buys the activity's prop for 5 diamonds.
        Host.Command("click ActiveInfoBox_pre.OnClickGoto", TextWriter.Null);
        // 10 − 5 = 5 diamonds and one prop 1001 must hold on both the client and the server.
        Assert.True(TestGame.WaitFor(() => lv.F_GetmPropNum(1001) == 1, 5));
        Assert.Equal(5, lv.V_GetNowDaim);
        Assert.Equal(5, TestGame.Server.Player.Diamonds);
        Assert.Equal(1, TestGame.Server.Player.Props[1001]);
        Host.Wait(0.2f);
        Assert.Null(Object.FindObjectOfType<ActiveInfoBox_pre>());
        // The slot 9 indicator shows too, once its activity's picture is there.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<CollectFast_pre>().TruboIsOn.activeSelf, 11));
        // The collected exceptions are joined into the failure message, so a failing run lists
        // them.
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheHourlyClaimsRandomCoinsActivityShowsItsCoinsAndPaysThem()
    {
        LobbyTests.InLobby();
        long coins = TestGame.Server.Player.Coins;
        // The random activity is set after entering the lobby, so the collect click below is the
        // first to see it.
        TestGame.Server.Player.RandomActivity = new GameServer.RandomActivity { Type = 4, Coins = 8000 };
        Host.Command("click CollectBox_pre.OnClick", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<RandomActiveInfoBox_pre>() != null, 5));
        RandomActiveInfoBox_pre box = Object.FindObjectOfType<RandomActiveInfoBox_pre>();
        Assert.True(TestGame.WaitFor(() => box.RactObj.activeSelf, 5));
        // The coin amount is shown with thousands grouping: 8000 becomes "8,000".
        Assert.Equal("8,000", box.Coins.text);
        // The box must have asked the server for the activity with its type, 4.
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "rAct" && r.Get("type") == "4");

        Host.Command("click RandomActiveInfoBox_pre.OnClickGoto", TextWriter.Null);
        // The expected total adds 1000 on top of the activity's 8000, so both payments must reach
        // the server.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Player.Coins == coins + 1000 + 8000, 5));
        Host.Wait(0.2f);
        Assert.Null(Object.FindObjectOfType<RandomActiveInfoBox_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AnIndicatorHidesWhenItsActivityEndsAndAPropNeedsItsDiamonds()
    {
        // 4 diamonds is one short of the 5-diamond prop. The 20-second life makes the activity
        // expire while the test runs.
        TestGame.Start(p =>
        {
            p.Diamonds = 4;
            p.Activities.Add(new GameServer.Activity { Eid = 8, Type = 10, EventValues = "20_1002,5;14_1", Seconds = 20 });
        });
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectOfType<RaceDouble_pre>() != null, 15));
        RaceDouble_pre race = Object.FindObjectOfType<RaceDouble_pre>();
        // The "00:00:" prefix confirms that the countdown comes from the short 20-second activity.
        Assert.True(TestGame.WaitFor(() => race.CoolDown.text.StartsWith("00:00:"), 10));
        Assert.True(race.Father.activeSelf);
        // The win-double indicator must stay hidden, so indicators follow the seeded activity
        // rather than all showing.
        Assert.False(Object.FindObjectOfType<WinDouble_pre>().Father.activeSelf);
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        // After F_GetCard, the client must hold the seeded 4 diamonds.
        lv.F_GetCard();
        Assert.True(TestGame.WaitFor(() => lv.V_GetNowDaim == 4, 5));

        // 4 diamonds do not buy the 5-diamond prop: the box stays open and nothing is asked.
        Host.Command("click RaceDouble_pre.OnClick", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ActiveInfoBox_pre>() == null, 3));
        // As in the first test, the first click makes exactly two picture requests, here under
        // "/active/8_".
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Path != null && r.Path.StartsWith("/active/8_")) == 2, 3));
        Host.Wait(0.3f);
        Host.Command("click RaceDouble_pre.OnClick", TextWriter.Null);
        ActiveInfoBox_pre box = Object.FindObjectOfType<ActiveInfoBox_pre>();
        Host.Command("click ActiveInfoBox_pre.OnClickGoto", TextWriter.Null);
        Host.Wait(0.3f);
        // A refused purchase leaves the box open and OtherObj hidden. It sends no getPropPurchase
        // request and adds no prop.
        Assert.NotNull(Object.FindObjectOfType<ActiveInfoBox_pre>());
        Assert.False(box.OtherObj.activeSelf);
        Assert.DoesNotContain(TestGame.Server.Requests, r => r.Action == "getPropPurchase");
        Assert.Equal(0, lv.F_GetmPropNum(1002));

        // The activity's time runs out: its indicator hides.
        Assert.True(TestGame.WaitFor(() => !race.Father.activeSelf, 25));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AlightBonusTests
{
    /// <summary>Enters PhoenixPeak and spins, the server's next paid spin winning the pick (whose results are reply, if
    /// given); returns the pick as it opens.</summary>
    static AlightBonus_pre OpenPick(out GameConsole_pre console, string reply = null)
    {
        console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextMiniGame = true; }, "PhoenixPeak");
        if (reply != null) TestGame.Server.SetNextReply("speacial", reply);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<AlightBonus_pre>() != null, 30));
        return Object.FindObjectOfType<AlightBonus_pre>();
    }

    /// <summary>Shows the game, starts it and waits for eggs to fall, as a player waits for the start button.</summary>
    static void Start(AlightBonus_pre pick)
    {
        Assert.True(TestGame.WaitFor(() => pick.PlayMain.activeSelf, 5));
        Host.Command("click AlightBonus_pre.StartMiniGame", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Whole(pick).Length >= 2, 3));
    }

    static FlyIcon_pre[] Whole(AlightBonus_pre pick)
    {
        return pick.IconFatherTf.GetComponentsInChildren<FlyIcon_pre>().Where(e => e.button.activeSelf).ToArray();
    }

    /// <summary>Clicks the n-th whole egg (from 1, in screen order) as the example's "click FlyIcon_pre#n.ClickIcon" does.</summary>
    static FlyIcon_pre ClickEgg(AlightBonus_pre pick, int n)
    {
        Assert.True(TestGame.WaitFor(() => Whole(pick).Length >= n, 3));
        FlyIcon_pre egg = Whole(pick)[n - 1];
        int index = Array.IndexOf(pick.IconFatherTf.GetComponentsInChildren<FlyIcon_pre>(), egg) + 1;
        Host.Command("click FlyIcon_pre#" + index + ".ClickIcon", TextWriter.Null);
        return egg;
    }

    static int Posts(string action)
    {
        return TestGame.Server.Requests.Count(r => r.Action == action);
    }

    [Fact]
    public void PhoenixPeaksBonusIconsOpenTheEggPickWhichIsPlayedByClicksPaysTheServersWinAndHandsBackTheSpin()
    {
        long coins = 100000;
        AlightBonus_pre pick = OpenPick(out GameConsole_pre console);
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost;
        // The spin's three bonus icons on the middle row won it (g): as the win's display ends the phoenix opens the
        // pick over the reels instead of the mini-game scene, and the reels wait.
        Assert.Equal(new[] { "12", "12", "12" }, new[] { 1, 7, 13 }.Select(slots.F_GetIconByIndex));
        Assert.True(slots.V_IsLeftMiniGame);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal("AlightBonus", pick.name);
        Assert.Same(Object.FindObjectOfType<Alight_pre>().transform, pick.transform.parent);
        Assert.False(SpinTests.Idle(console));
        // It asks the server for its results and shows the game 3 s later with the server's three picks.
        Assert.True(TestGame.WaitFor(() => Posts("speacial") == 1, 3));
        Assert.Equal("124", TestGame.Server.Requests.Single(r => r.Action == "speacial").Get("sid"));
        Start(pick);
        Assert.Equal("3", pick.NumberLabel.text);
        Assert.True(pick.IconFatherTf.gameObject.activeSelf);
        Assert.True(TestGame.WaitFor(() => Whole(pick).All(e => e.sprite.GetComponent<UISprite>().spriteName == "egg"), 1));

        // Five eggs: the three picks and the two the second adds; the last ends the game.
        for (int i = 0; i < 5; i++)
        {
            ClickEgg(pick, 1);
            Host.Wait(1.2f);
        }
        Assert.True(TestGame.WaitFor(() => pick.EndMain.activeSelf, 3));
        // The eggs left burst and go.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<FlyIcon_pre>().Length == 0, 1));
        // The end counts up to the server's total, pays it on the coin counter and hands back: the reels spin again.
        long win = TestGame.Server.Player.Coins - coins + cost;
        Assert.Equal(2 * (2 + 5 + 3) * 100, win);
        Assert.True(TestGame.WaitFor(() => pick == null, 15));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + (coins - cost + win).ToString("n0"), 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Posts("spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Host.Wait(2);
        Assert.False(slots.V_IsLeftMiniGame);
        Assert.Null(Object.FindObjectOfType<AlightBonus_pre>());
        Assert.Equal(1, Posts("speacial"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void EachEggClickedRevealsTheServersNextResultWhicheverEggItIs()
    {
        AlightBonus_pre pick = OpenPick(out GameConsole_pre console, "<result num=\"700,M_3,P_1,100\" endFlag=\"2\" numFlag=\"3\" win=\"2400\" gold=\"100400\" />");
        Start(pick);
        Assert.Equal(100400, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal("3", pick.NumberLabel.text);

        // Coins, a multiplier, an extra pick and coins, in the server's order, on the last egg, the first, the second.
        string[] shown = { "+700", "Win x3", "+1 Picks", "+100" };
        string[] left = { "2", "1", "1", "0" };
        for (int i = 0; i < 4; i++)
        {
            FlyIcon_pre egg = ClickEgg(pick, i == 0 ? Whole(pick).Length : i);
            Assert.Equal(shown[i], egg.lable.text);
            Assert.False(egg.button.activeSelf);
            Assert.True(egg.TP.enabled);
            Host.Wait(1.1f);
            Assert.Equal(left[i], pick.NumberLabel.text);
            // The third pick would have ended the server's three; its extra pick lets the game go on to the fourth.
            Assert.Equal(i == 3, pick.LockUI.activeSelf);
        }
        Assert.Equal("x3", pick.DoubleLabel.text);
        Assert.Equal("800", pick.WinLabel.text);
        // The end screen starts from the coins picked and counts up to the server's win, three times them.
        Assert.True(TestGame.WaitFor(() => pick.EndMain.activeSelf, 2));
        Assert.Equal("800", pick.EndLable.text);
        Assert.True(TestGame.WaitFor(() => pick.EndLable.text == "2,400", 6));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ThePicksWinIsCreditedOnceOnTheServerAndOnceOnTheCounterAndALaterVisitOpensNoPick()
    {
        AlightBonus_pre pick = OpenPick(out GameConsole_pre console);
        long cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost;
        long after = 100000 - cost + 2000;
        Start(pick);
        // The server pays as it answers, and the stored balance takes it; the counter keeps the spin's until the end.
        Assert.Equal(after, TestGame.Server.Player.Coins);
        Assert.Equal(after, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        for (int i = 0; i < 5; i++)
        {
            ClickEgg(pick, 1);
            Host.Wait(1.2f);
        }
        Assert.Equal("$" + (100000 - cost).ToString("n0"), console.GoldNum.text);
        Assert.True(TestGame.WaitFor(() => pick == null, 15));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + after.ToString("n0"), 5));
        Host.Wait(3);
        Assert.Equal("$" + after.ToString("n0"), console.GoldNum.text);

        // Back in the lobby and in again: the pick was played, so nothing opens and nothing more is paid.
        Host.Command("click RaceingPanel_pre.OnClickBackHome", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 10));
        Host.Wait(2);
        Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == "PhoenixPeak").OnClick();
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 15));
        Host.Wait(5);
        Assert.Null(Object.FindObjectOfType<AlightBonus_pre>());
        Assert.Equal(1, Posts("speacial"));
        Assert.Equal(after, TestGame.Server.Player.Coins);
        Assert.Equal("$" + after.ToString("n0"), Object.FindObjectOfType<GameConsole_pre>().GoldNum.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

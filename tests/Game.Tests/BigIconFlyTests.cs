using System.Linq;
using UnityEngine;
using Xunit;

public class BigIconFlyTests
{
    /// <summary>The big icons flown onto the reels this spin.</summary>
    static Transform[] Icons(Component fly)
    {
        return Enumerable.Range(0, fly.transform.childCount).Select(fly.transform.GetChild).Where(c => c.name == "BigIconFather")
            .SelectMany(father => Enumerable.Range(0, father.childCount).Select(father.GetChild)).ToArray();
    }

    [Fact]
    public void JadeFlightsBigIconFliesOntoItsCellWhileTheReelsHoldFadesAsTheSpinEndsAndTheNextSpinTakesItAway()
    {
        // A 3*3 icon over reels 2 to 4, landing on cell 7 (reel 3, middle).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextBigIcon = "3*3-7,3,4,5,6,8,9,10,11"; }, "JadeFlight");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        BigIconFly_pre fly = Object.FindObjectOfType<BigIconFly_pre>();
        Assert.NotNull(fly);
        Assert.Equal("BigIconFlyBar", fly.name);
        Assert.Same(Object.FindObjectOfType<SlotsAndRewardMgr>().DiamondPlane.transform, fly.transform.parent);

        // A spin that wins nothing: the reels hold for the flight, and after its effect's 2 seconds the icon flies
        // from above the reels to its cell, its picture the pack's 3x3 at the 3*3 size.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => slots.StopSpinTime == 4.5f, 10));
        Assert.Equal(new[] { "3*3-7,3,4,5,6,8,9,10,11" }, slots.BigIconFlyPos);
        Assert.True(TestGame.WaitFor(() => Icons(fly).Length > 0, 3));
        Assert.False(SpinTests.Idle(console));
        Transform icon = Assert.Single(Icons(fly));
        TweenPosition flight = icon.GetComponent<TweenPosition>();
        Assert.Equal(850f, flight.from.y);
        Assert.Equal(ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(7), flight.to);
        UISprite picture = icon.GetComponentInChildren<UISprite>();
        Assert.Equal("3x3", picture.spriteName);
        Assert.Equal(new Vector3(550, 550, 1), picture.transform.localScale);
        Host.Wait(1.5f);
        Assert.Equal(flight.to, icon.localPosition);

        // The reels stop, the flight ends, the icon fades over its cells and the spin ends.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Equal(0, slots.StopSpinTime);
        Assert.True(icon.GetComponentInChildren<TweenAlpha>().enabled);
        Assert.Single(Icons(fly));

        // The next spin, without one, takes it away and stops at once.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Empty(Icons(fly));
        Assert.Empty(slots.BigIconFlyPos);
        Assert.Equal(0, slots.StopSpinTime);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "129");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void GemFlightsBigIconLandsAsTheReelsRaiseTheirMultiplierLabelsAndTheWinPanelPaysTheirSumTimesTheCostOnCollect()
    {
        // A 1*3 icon on reel 5, landing on cell 13 (its middle), and labels x2 on cell 4 (reel 2) and x3 on cell 10 (reel 4).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextBigIcon = "1*3-13,12,14"; p.NextMultIconFly = "1-4-2,3-10-3"; }, "GemFlight");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        BigIconFly2_pre fly = Object.FindObjectOfType<BigIconFly2_pre>();
        Assert.NotNull(fly);
        Assert.Equal("BigIconFlyBar2", fly.name);
        Assert.Same(Object.FindObjectOfType<SlotsAndRewardMgr>().DiamondPlane.transform, fly.transform.parent);
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        Assert.Equal(new Vector3(0, -30, 0), overlays.RewardFatherTf.localPosition);
        long cost = slots.V_PlayCost;
        long coins = TestGame.Server.Player.Coins;

        // A spin that wins nothing on its lines: the icon flies to its cell while the reels hold.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Icons(fly).Length > 0, 10));
        Assert.Equal(2.1f, slots.StopSpinTime, 3);
        Assert.Equal(new[] { "1", "", "1-4-2,3-10-3", (5 * cost).ToString() }, slots.V_NowMission.DiamondMiniGameAll);
        Transform icon = Assert.Single(Icons(fly));
        Assert.Equal(ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(13), icon.GetComponent<TweenPosition>().to);

        // As reels 2 and 4 stop, their labels rise from their cells.
        Assert.True(TestGame.WaitFor(() => fly.FlyMultFather.childCount == 2, 15));
        Transform[] labels = Enumerable.Range(0, 2).Select(fly.FlyMultFather.GetChild).ToArray();
        Assert.Equal(new[] { "x2", "x3" }, labels.Select(l => l.GetComponentInChildren<UILabel>().text));
        Assert.Equal(new[] { 4, 10 }.Select(c => ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(c)), labels.Select(l => l.GetComponent<TweenPosition>().from));
        Assert.All(labels, l => Assert.Equal(375f, l.GetComponent<TweenPosition>().to.y));

        // The reels stopped, the win panel shows the labels' sum x the cost, which the server paid with the spin.
        Assert.True(TestGame.WaitFor(() => fly.MultWin.activeSelf, 10));
        Assert.Equal(0, slots.StopSpinTime);
        Assert.Equal("$" + (5 * cost).ToString("n0"), fly.MultWinLabel.text);
        Assert.Equal(coins - cost + 5 * cost, TestGame.Server.Player.Coins);
        Assert.Equal("$" + (coins - cost).ToString("n0"), console.GoldNum.text);
        Assert.False(SpinTests.Idle(console));

        // Collecting counts it into the coins and the spin ends; the next spin takes the icon away.
        Host.Command("click BigIconFly2_pre.OnClickCollect", System.IO.TextWriter.Null);
        Assert.False(fly.MultWin.activeSelf);
        Assert.Null(slots.V_NowMission.DiamondMiniGameAll);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Empty(Icons(fly));
        Assert.False(fly.MultWin.activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AllJackPotRewardTests
{
    [Fact]
    public void APoolJackpotOnPoolGemsOpensTheGemPickPlayedByClicksThenItsWinScreenAndSpinningGoesOn()
    {
        // The next paid spin wins pool 1's major (tiers mini, minor, major, grand: 50000, 200000, 1000000, 5000000).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextAllJackPot = 3; }, "PoolGems");
        Assert.NotNull(Object.FindObjectOfType<AllJackPot_pre>());
        AllJackPotReward_pre pick = SpinToThePick(console);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "151");
        Assert.Equal(16, Gems(pick).Length);
        Assert.All(Gems(pick), g => Assert.Equal("JackpotDiaBg", g.Covert.spriteName));
        Assert.Equal(new[] { "$5,000,000.00", "$1,000,000.00", "$200,000.00", "$50,000.00" }, Tiers(pick).Select(t => t.ConteneLab.text));

        // The player picks gems one by one until three majors show: the major's tier lights its end.
        List<int> gems = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotDia;
        int picks = ThirdOf(gems, 3);
        for (int n = 1; n <= picks; n++) Host.Command("click AllJackPotDiamond_pre#" + n + ".OnClickDiamond", TextWriter.Null);
        Assert.True(Tiers(pick)[1].ContentEnd.activeSelf);

        // Four seconds on the win screen shows the major; a tap collects it and the spin ends.
        AllJackPotReward_pre win = null;
        Assert.True(TestGame.WaitFor(() => (win = Screen(1)) != null, 6));
        Assert.True(win.WinAni_RewardObj[2].activeSelf);
        Host.Wait(1.5f);
        Host.Command("click AllJackPotReward_pre.OnClickClose", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<AllJackPotReward_pre>() == null && SpinTests.Idle(console), 10));
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void EachPickRevealsTheServersNextGemWhicheverGemIsClickedAndTheFirstTierToShowThreeIsWon()
    {
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextAllJackPot = 1; }, "PoolGems");
        AllJackPotReward_pre pick = SpinToThePick(console);
        List<int> gems = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotDia;
        int picks = ThirdOf(gems, 1);
        // The server's gems reach three minis before three of any other tier.
        Assert.All(new[] { 2, 3, 4 }, t => Assert.True(gems.Take(picks).Count(g => g == t) < 3));

        // Picked from the last gem back, the n-th pick shows the server's n-th gem; a picked gem takes no second pick.
        for (int n = 1; n <= picks; n++)
        {
            Host.Command("click AllJackPotDiamond_pre#" + (17 - n) + ".OnClickDiamond", TextWriter.Null);
            Assert.True(Gems(pick)[16 - n].Content.enabled);
            Assert.Equal("JackpotDia" + gems[n - 1], Gems(pick)[16 - n].Content.spriteName);
            if (n == 1)
            {
                StringWriter again = new StringWriter();
                Host.Command("click AllJackPotDiamond_pre#16.OnClickDiamond", again);
                Assert.Contains("collider is off", again.ToString());
            }
        }
        // Each tier lights one mark a gem of it picked; the three minis light the mini's end.
        for (int t = 1; t <= 4; t++)
        {
            AllJackPotValue_pre tier = Tiers(pick)[4 - t];
            int shown = gems.Take(picks).Count(g => g == t);
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i < shown), tier.ContentEff.Select(e => e.activeSelf));
            Assert.Equal(t == 1, tier.ContentEnd.activeSelf);
        }
        // The pick is over: the gems left open dimmed, each on its own gem of the list, and clicks do nothing.
        for (int i = 0; i < 16 - picks; i++)
        {
            Assert.Equal("JackpotDia" + gems[i], Gems(pick)[i].Content.spriteName);
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Gems(pick)[i].Content.color);
        }
        StringWriter late = new StringWriter();
        Host.Command("click AllJackPotDiamond_pre#1.OnClickDiamond", late);
        Assert.Contains("collider is off", late.ToString());
        Assert.True(TestGame.WaitFor(() => Screen(1) != null, 6));
        Assert.True(Screen(1).WinAni_RewardObj[0].activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheJackpotCreditedWithTheSpinIsCountedIntoTheCoinsOnceOnCollectingAndTheNextSpinPaysNoneAgain()
    {
        // The next paid spin wins pool 1's grand, 5000000; the tier starts again from its seed.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextAllJackPot = 4; }, "PoolGems");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost, coins = TestGame.Server.Player.Coins;
        AllJackPotReward_pre pick = SpinToThePick(console);
        Assert.Equal(coins - cost + 5000000, TestGame.Server.Player.Coins);
        Assert.Equal(5000000 + (long)(cost * 0.04), TestGame.Server.Player.FindPool(1).Values[3]);
        Assert.Equal(5000000, slots.V_NowMission.AllJackPotBonus);

        // The pick pays nothing: the coins shown stay at the spin's debit through it and the win screen's count.
        int picks = ThirdOf(slots.V_NowMission.AllJackPotDia, 4);
        for (int n = 1; n <= picks; n++) Host.Command("click AllJackPotDiamond_pre#" + n + ".OnClickDiamond", TextWriter.Null);
        AllJackPotReward_pre win = null;
        Assert.True(TestGame.WaitFor(() => (win = Screen(1)) != null, 6));
        Host.Wait(3);
        Assert.InRange(long.Parse(win.WinBouns_Lab.text.Replace(",", "")), 1, 5000000 - 1);
        Assert.Equal("$" + (coins - cost).ToString("n0"), console.GoldNum.text);

        // A tap skips the count to the jackpot and collects it: the coins shown reach the server's balance once.
        Host.Command("click AllJackPotReward_pre.OnClickClose", TextWriter.Null);
        Assert.Equal("5,000,000", win.WinBouns_Lab.text);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<AllJackPotReward_pre>() == null && SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.Equal(0, slots.V_NowMission.AllJackPotType);

        // The next spin wins nothing: no pick opens and the coins shown are the server's, the jackpot not paid again.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Host.Wait(2);
        Assert.Null(Object.FindObjectOfType<AllJackPotReward_pre>());
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        Assert.Equal(coins - 2 * cost + 5000000, TestGame.Server.Player.Coins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    /// <summary>Spins reels that win nothing; the server's pool jackpot opens the gem pick as the reels stop.</summary>
    static AllJackPotReward_pre SpinToThePick(GameConsole_pre console)
    {
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Screen(2) != null, 15));
        return Screen(2);
    }

    /// <summary>The open AllJackPotReward_pre showing its part 1 (the win screen) or 2 (the gem pick).</summary>
    static AllJackPotReward_pre Screen(int part)
    {
        return Object.FindObjectsOfType<AllJackPotReward_pre>().FirstOrDefault(r => (part == 1 ? r.AllJackPotReward1 : r.AllJackPotReward2).activeSelf);
    }

    static AllJackPotDiamond_pre[] Gems(AllJackPotReward_pre pick)
    {
        return Enumerable.Range(0, pick.AllJackpotDiaFather.transform.childCount).Select(i => pick.AllJackpotDiaFather.transform.GetChild(i).GetComponent<AllJackPotDiamond_pre>()).ToArray();
    }

    /// <summary>The tiers' values, the top tier first.</summary>
    static AllJackPotValue_pre[] Tiers(AllJackPotReward_pre pick)
    {
        return Enumerable.Range(0, pick.AllJackpotValueFather.transform.childCount).Select(i => pick.AllJackpotValueFather.transform.GetChild(i).GetComponent<AllJackPotValue_pre>()).ToArray();
    }

    /// <summary>The picks it takes for the gems to show three of the tier.</summary>
    static int ThirdOf(List<int> gems, int tier)
    {
        return Enumerable.Range(1, gems.Count).First(n => gems.Take(n).Count(g => g == tier) == 3);
    }
}

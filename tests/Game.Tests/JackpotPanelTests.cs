using System.Linq;
using UnityEngine;
using Xunit;

public class JackpotPanelTests
{
    [Fact]
    public void JungleWildsPanelCountsToItsBetScaledTargetsAndAJackpotWinCountsUpAndPaysOnClose()
    {
        // JungleWild's panel (pl entry 9): fixed parts 50000, 200000, 1000000 and bases 10, 20, 50 per coin of the spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => { p.FindMachine(103).BetTiers = null; p.Quests.Clear(); }, "JungleWild");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        OneJackPotBar_pre bar = Object.FindObjectOfType<OneJackPotBar_pre>();
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        // The values count up to their targets as the machine opens.
        Assert.True(TestGame.WaitFor(() => bar.MegaValue.text == (1000000 + 50 * cost).ToString("n0"), 5));
        Assert.Equal((50000 + 10 * cost).ToString("n0"), bar.MiniValue.text);
        Assert.Equal((200000 + 20 * cost).ToString("n0"), bar.MajorValue.text);

        // A higher bet: the values count up to the new targets over three seconds.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(1.5f);
        long shown = long.Parse(bar.MiniValue.text.Replace(",", ""));
        Assert.InRange(shown, 50000 + 10 * cost + 1, 50000 + 10 * cost2 - 1);
        Host.Wait(2);
        Assert.Equal((50000 + 10 * cost2).ToString("n0"), bar.MiniValue.text);
        Assert.Equal((1000000 + 50 * cost2).ToString("n0"), bar.MegaValue.text);

        // The server's minor jackpot on a spin whose reels win nothing, with pickups of 3 and 2 flying to the collect bar
        // first: it fills to 5 of its 10, which the server keeps.
        TestGame.Server.Player.NextOneJackPot = 1;
        TestGame.Server.Player.NextOneJackPotCollect = "0-3,7-2";
        AJackpotSpinCountsUpAndPaysOnClose(console, 50000 + 10 * cost2);
        Assert.Equal(0.5f, bar.DiamondSlide.sliderValue);
        Assert.StartsWith("5_10_", TestGame.Server.Player.FindMachine(103).OneJackPot);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    /// <summary>Spins reels that win nothing while the server holds a jackpot worth jackpot: the win pop-up counts up
    /// to it on its label shown (0, or 1 minor .. 3 grand for a pop-up opened with the tier's name), closing it pays it,
    /// and spinning goes on.</summary>
    public static void AJackpotSpinCountsUpAndPaysOnClose(GameConsole_pre console, long jackpot, int shown = 0)
    {
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost;
        long coins = TestGame.Server.Player.Coins;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ComJackPotBonus_pre>() != null, 15));
        ComJackPotBonus_pre bonus = Object.FindObjectOfType<ComJackPotBonus_pre>();
        Assert.Equal(coins - cost + jackpot, TestGame.Server.Player.Coins);
        Assert.Equal(TestGame.Server.Player.Coins, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Host.Wait(0.3f);
        Assert.InRange(long.Parse(bonus.WinBonus[shown].text.Replace(",", "")), 1, jackpot - 1);
        Host.Wait(1.5f);
        Assert.Equal(jackpot.ToString("n0"), bonus.WinBonus[shown].text);
        Assert.Equal("$" + (coins - cost).ToString("n0"), console.GoldNum.text);

        // Closing pays it: the coin counter reaches the server's balance and spinning goes on.
        Host.Command("click ComJackPotBonus_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ComJackPotBonus_pre>() == null && SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.Equal(0, slots.V_NowMission.OnceRewardNum);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
    }

    [Fact]
    public void ABetTierChosenOnEnteringLoadsTheMachinesPackOnTheWayIn()
    {
        TestGame.Start(p => p.Quests.Clear());
        TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15);
        Host.Wait(2);
        Object.FindObjectsOfType<MissionBox_pre>().First(b => b.m_missionInfo.name == "JungleWild").OnClick();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<NewLoadingResBag_pre>() != null, 5));
        Host.Wait(1);
        Host.Command("click NewLoadingResBag_pre.SetBetClick1", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 15));
        Host.Wait(3);
        Assert.NotNull(Object.FindObjectOfType<OneJackPotBar_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

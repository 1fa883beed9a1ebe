using System.Linq;
using UnityEngine;
using Xunit;

public class FredsMisTests
{
    [Fact]
    public void MistyTrailsJackpotsCountToTheirBetScaledTargetsAndAWalkerWalksToAJackpotThatCountsUpAndPaysOnClose()
    {
        // MistyTrail's jackpots (pl entry 5): fixed parts 20000, 100000, 500000 and bases 10, 20, 50 per coin of the
        // spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => { p.NextFreeSpins = 2; p.Quests.Clear(); }, "MistyTrail");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        FredsMis_pre fredsMis = Object.FindObjectOfType<FredsMis_pre>();
        Assert.NotNull(fredsMis);
        Assert.Same(overlays.DiamondPlane.transform, fredsMis.transform.parent);
        Assert.Equal(new Vector3(0, -30, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.95f, 0.95f, 0.95f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        Assert.True(TestGame.WaitFor(() => fredsMis.GrandValue.text == (500000 + 50 * cost).ToString("n0"), 5));
        Assert.Equal((20000 + 10 * cost).ToString("n0"), fredsMis.MiniValue.text);
        Assert.Equal((100000 + 20 * cost).ToString("n0"), fredsMis.MajorValue.text);

        // A higher bet: the values count up to the new targets over three seconds.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(1.5f);
        Assert.InRange(long.Parse(fredsMis.MiniValue.text.Replace(",", "")), 20000 + 10 * cost + 1, 20000 + 10 * cost2 - 1);
        Host.Wait(2);
        Assert.Equal((20000 + 10 * cost2).ToString("n0"), fredsMis.MiniValue.text);
        Assert.Equal((500000 + 50 * cost2).ToString("n0"), fredsMis.GrandValue.text);

        // A paid spin whose reels win nothing starts two free spins.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7,8,1,2,3,4";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinStart_pre>() != null, 15));
        long coins = TestGame.Server.Player.Coins;
        string shown = console.GoldNum.text;

        // The first free spin: the wild on the third reel's third cell (10) walks to the second reel's (6), which
        // turns wild and green and gets the lock the next free spin shows; the server's minor jackpot follows.
        TestGame.Server.Player.NextFredsMis = 1;
        long jackpot = 20000 + 10 * cost2;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,11,4,5,6,7,8,1,2,3,4";
        Host.Command("click FreeSpinStart_pre.OnClickStart", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FredsMisWalker_pre>() != null, 15));
        Assert.Equal(new[] { "10-1" }, slots.V_NowMission.FredsMisWalkerInfo);
        Assert.Equal("11", slots.F_GetIconByIndex(10));
        Assert.True(TestGame.WaitFor(() => fredsMis.LockFredsMisGreenDic.ContainsKey(6), 5));
        Assert.Equal("11", slots.F_GetIconByIndex(6));
        Assert.Single(fredsMis.LockFredsMisIconList);
        Assert.Equal(fredsMis.LockFredsMisGreenDic[6].transform.localPosition, fredsMis.LockFredsMisIconList[0].transform.localPosition);

        // The jackpot pop-up counts up to the jackpot; closing it pays it.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ComJackPotBonus_pre>() != null, 5));
        ComJackPotBonus_pre bonus = Object.FindObjectOfType<ComJackPotBonus_pre>();
        Assert.True(bonus.winJackPotAlert[1].activeSelf);
        Assert.Equal(coins + jackpot, TestGame.Server.Player.Coins);
        Host.Wait(0.3f);
        Assert.InRange(long.Parse(bonus.WinBonus[1].text.Replace(",", "")), 1, jackpot - 1);
        Host.Wait(1.5f);
        Assert.Equal(jackpot.ToString("n0"), bonus.WinBonus[1].text);
        Assert.Equal(shown, console.GoldNum.text);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7,8,1,2,3,4";
        Host.Command("click ComJackPotBonus_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.Null(slots.V_NowMission.FredsMisWalkerInfo);

        // The second free spin, with no wild of its own: the walker goes on from 6 to the first reel (2); the round's
        // end clears the cells.
        Assert.True(TestGame.WaitFor(() => fredsMis.LockFredsMisGreenDic.ContainsKey(2), 20));
        Assert.Equal(new[] { "6", "2" }, slots.V_NowMission.FredsMisWalkerGreen);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() != null, 20));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() == null && SpinTests.Idle(console), 15));
        Assert.Empty(fredsMis.LockFredsMisGreenDic);
        Assert.Null(slots.V_NowMission.FredsMisWalkerGreen);
        Assert.Empty(TestGame.Server.Player.FindMachine(109).FredsMisGreen);
        Assert.Equal(3, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

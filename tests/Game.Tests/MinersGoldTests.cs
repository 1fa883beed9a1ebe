using System.Linq;
using UnityEngine;
using Xunit;

public class MinersGoldTests
{
    // Five reels of four whose middle row wins three 5s on line 1: cells 1, 5 and 9.
    const string Win = "1,5,3,4,2,5,6,7,8,5,1,2,3,4,6,7,8,1,2,3";

    static void Spin(GameConsole_pre console)
    {
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = Win;
        console.OnClickSpin();
        console.OnClickSpinRelease();
    }

    static void Click(string handler)
    {
        Host.Command("click MinersGoldTurntable_pre." + handler, System.IO.TextWriter.Null);
    }

    /// <summary>Turns the wheel and waits until it has stopped and shown its segment.</summary>
    static void Turn(MinersGoldTurntable_pre wheel)
    {
        Click("OnClickTurntableSpin");
        Assert.False(wheel.SpinObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => wheel.FingerEff.activeSelf, 30));
        Host.Wait(1.7f);
    }

    [Fact]
    public void MinersRidgesFullCartTurnsTheWheelWhoseMultipliersAndJackpotPayTheServersTotalOnceOnCollect()
    {
        // The next winning spin breaks every cover; the wheel stops on x2 (segment 2), then the stage's jackpot (0).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextMinersGold = "2,0"; }, "MinersRidge");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        MinersGoldTurntable_pre wheel = Object.FindObjectOfType<MinersGoldTurntable_pre>();
        Assert.NotNull(wheel);
        Assert.Equal("MinersGoldBar", wheel.name);
        Assert.Same(overlays.DiamondPlane.transform, wheel.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        long cost = slots.V_PlayCost, coins = TestGame.Server.Player.Coins, minor = 50000 + 10 * cost;
        Assert.Equal(minor.ToString("n0"), wheel.MiniValue.text);
        Assert.Equal("MINE 1", wheel.MiniTurntableValue1.text);
        Assert.Equal("0/20", wheel.MiniTurntableValue2.text);
        Assert.False(wheel.TurntableAll.activeSelf);

        // The winning spin breaks the twenty covers and fills the cart; as the spin ends the wheel shows.
        Spin(console);
        Assert.True(TestGame.WaitFor(() => wheel.TurntableAll.activeSelf, 20));
        Assert.Equal(new[] { "2", "0" }, slots.V_NowMission.MinersTurntablePos);
        Assert.Equal((2 * minor).ToString(), slots.V_NowMission.MinersTurntableAllWin);
        Assert.Equal(coins - cost + slots.V_LastWin + 2 * minor, TestGame.Server.Player.Coins);
        Assert.True(TestGame.WaitFor(() => wheel.MiniTurntableValue2.text == "20/20", 5));
        Assert.All(wheel.Gai, g => Assert.False(g.activeSelf));
        Assert.True(wheel.MinersCar.All(c => c.activeSelf));
        Assert.Equal("2x", wheel.TurntableLable[2].GetComponentInChildren<UILabel>().text);
        Assert.Equal("Jackpot0", wheel.TurntableLable[0].GetComponentInChildren<UISprite>().spriteName);
        Assert.True(wheel.SpinObj.activeSelf);
        // The wheel holds the spin button (StartRewardTopCollectNum); the spin's win waits with the wheel's.
        Assert.Equal(1, slots.StartRewardTopCollectNum);
        Host.Wait(3);
        Assert.False(SpinTests.Idle(console));
        string shown = "$" + (coins - cost).ToString("n0");
        Assert.Equal(shown, console.GoldNum.text);

        // The first turn stops on x2 and offers another; the second on the minor jackpot, whose pop-up counts it up
        // and closes by itself without paying.
        Turn(wheel);
        Assert.Equal("2", wheel.BonusMult.text);
        Assert.True(wheel.SpinObj.activeSelf);
        Turn(wheel);
        WildRoseJackPotBonus_pre jackpot = Object.FindObjectOfType<WildRoseJackPotBonus_pre>();
        Assert.NotNull(jackpot);
        Assert.True(jackpot.winJackPotAlert[0].activeSelf);
        Assert.False(jackpot.CollectObj.activeSelf);
        Assert.Equal(minor.ToString("n0"), wheel.BonusWin.text);
        Assert.Equal("jack", wheel.BonusTitle.spriteName);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<WildRoseJackPotBonus_pre>() == null, 8));
        Assert.Equal(0, slots.V_NowMission.OnceRewardNum);
        Assert.Equal(shown, console.GoldNum.text);

        // The wheel's total (the jackpot x2) is collected once, and the spin button is free again.
        Assert.True(wheel.BonusCollect.gameObject.activeSelf);
        Assert.Equal("Collect2", wheel.BonusCollect.spriteName);
        Assert.Equal((2 * minor).ToString("n0"), wheel.BonusWinAll.text);
        Click("OnClickTurntableCollect");
        Assert.False(wheel.BonusCollect.gameObject.activeSelf);
        Assert.True(TestGame.WaitFor(() => !wheel.TurntableAll.activeSelf, 5));
        Assert.Equal(0, slots.StartRewardTopCollectNum);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 10));
        Host.Wait(2);
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "157");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AWinBreaksItsLinesCoversIntoTheCartAndACoinsStopPaysItsCoinsAndOpensTheNextStage()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "MinersRidge");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        MinersGoldTurntable_pre wheel = Object.FindObjectOfType<MinersGoldTurntable_pre>();

        // A winning spin breaks the covers of its line's cells: three in the cart, no wheel.
        Spin(console);
        Assert.True(TestGame.WaitFor(() => wheel.MiniTurntableValue2.text == "3/20", 20));
        Assert.Equal(new[] { 1, 5, 9 }, Enumerable.Range(0, 20).Where(i => !wheel.Gai[i].activeSelf));
        Assert.Equal(3, wheel.MinersCar.Count(c => c.activeSelf));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Host.Wait(2);
        Assert.False(wheel.TurntableAll.activeSelf);
        Assert.Null(slots.V_NowMission.MinersTurntableArr);

        // The next winning spin fills the cart; the wheel stops on 50,000 coins (segment 6), paid as they are.
        TestGame.Server.Player.NextMinersGold = "6";
        Spin(console);
        Assert.True(TestGame.WaitFor(() => wheel.TurntableAll.activeSelf, 20));
        Assert.True(TestGame.WaitFor(() => wheel.MiniTurntableValue2.text == "20/20", 5));
        Turn(wheel);
        Assert.Equal("50,000", wheel.BonusWin.text);
        Assert.Equal("coins", wheel.BonusTitle.spriteName);
        Assert.Null(Object.FindObjectOfType<WildRoseJackPotBonus_pre>());
        Assert.Equal("50,000", wheel.BonusWinAll.text);
        Click("OnClickTurntableCollect");
        Assert.True(TestGame.WaitFor(() => !wheel.TurntableAll.activeSelf, 5));

        // The covers are back for the second stage, which the next spin's data carries.
        Assert.Equal("MINE 2", wheel.MiniTurntableValue1.text);
        Assert.Equal("0/20", wheel.MiniTurntableValue2.text);
        Assert.All(wheel.Gai.Take(20), g => Assert.True(g.activeSelf));
        Assert.Equal(1, TestGame.Server.Player.FindMachine(157).MinersStage);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

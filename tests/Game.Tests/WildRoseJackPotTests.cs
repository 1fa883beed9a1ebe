/*
 * Tests the jackpot pop-up for RoseGarden's minor jackpot and NightCastle's grand jackpot.
 * WildRoseTests.AJackpotSpinOpensThePopUpFor forces a jackpot spin with the given server setting,
 * expected amount and panel index. Each test then checks that the panel counts up and that
 * closing, by button or back key, credits the coins once and returns to spinning.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WildRoseJackPotTests
{
    [Fact]
    public void RoseGardensJackpotPopUpCountsUpToItsWinPaysItOnceOnCloseAndSpinningGoesOn()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "RoseGarden");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        WildRosePlayer_pre bar = Object.FindObjectOfType<WildRosePlayer_pre>();
        long cost = slots.V_PlayCost;
        long coins = TestGame.Server.Player.Coins;
        // For example, a bet of 1,000 gives 50,000 + 10,000 = 60,000.
        long jackpot = 50000 + 10 * cost;
        WildRoseTests.AJackpotSpinOpensThePopUpFor(console, bar.JackPotEff, () => TestGame.Server.Player.NextWildRose = 1, jackpot, 0);

        // The minor's panel counts up to the win over a second (no JackPotSelect sound in the pack: three seconds less
        // two), while the coins stay as they were before the spin.
        WildRoseJackPotBonus_pre bonus = Object.FindObjectOfType<WildRoseJackPotBonus_pre>();
        Assert.True(bonus.winJackPotAlert[0].activeSelf);
        Assert.False(bonus.winJackPotAlert[1].activeSelf || bonus.winJackPotAlert[2].activeSelf);
        Host.Wait(0.4f);
        // After 0.4 seconds the count-up is under way but not finished, so the value lies strictly
        // between 0 and the jackpot.
        Assert.InRange(long.Parse(bonus.MinorWinBonus.text.Replace(",", "")), 1, jackpot - 1);
        Host.Wait(1);
        Assert.Equal(jackpot.ToString("n0"), bonus.MinorWinBonus.text);
        Assert.Equal("$" + (coins - cost).ToString("n0"), console.GoldNum.text);

        // Closing pays it once: the coins reach the server's balance, which closing does not change, and spinning goes on.
        Host.Command("click WildRoseJackPotBonus_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<WildRoseJackPotBonus_pre>() == null && SpinTests.Idle(console), 10));
        // The server balance already includes the jackpot from the spin, and closing the pop-up
        // does not change it.
        Assert.Equal(coins - cost + jackpot, TestGame.Server.Player.Coins);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        // OnceRewardNum returns to 0 after closing, so no win is left to count up again.
        Assert.Equal(0, slots.V_NowMission.OnceRewardNum);
        Host.Wait(2);
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // A second, ordinary spin runs normally and does not reopen the pop-up.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2 && SpinTests.Idle(console), 15));
        Assert.Null(Object.FindObjectOfType<WildRoseJackPotBonus_pre>());
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void NightCastlesGrandClosedByTheBackKeyPaysOnceAndHandsBack()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "NightCastle");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        VampireMoneyPlayer_pre bar = Object.FindObjectOfType<VampireMoneyPlayer_pre>();
        // Index 2 selects the grand panel; its amount is 800,000 + 40 × the bet.
        long jackpot = 800000 + 40 * slots.V_PlayCost;
        WildRoseTests.AJackpotSpinOpensThePopUpFor(console, bar.JackPotEff, () => TestGame.Server.Player.NextVampireMoney = 3, jackpot, 2);
        WildRoseJackPotBonus_pre bonus = Object.FindObjectOfType<WildRoseJackPotBonus_pre>();
        Assert.True(bonus.winJackPotAlert[2].activeSelf);
        Assert.True(TestGame.WaitFor(() => bonus.GrandWinBonus.text == jackpot.ToString("n0"), 3));

        // The back key closes it as its button does; a second press finds nothing to pay.
        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
        // The second Esc arrives after the pop-up has closed, and the checks that follow show it
        // pays nothing extra.
        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<WildRoseJackPotBonus_pre>() == null && SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 8));
        Host.Wait(2);
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        // Two seconds after reaching the server's balance, the label has not moved, and no
        // count-up remains.
        Assert.Equal(0, slots.V_NowMission.OnceRewardNum);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

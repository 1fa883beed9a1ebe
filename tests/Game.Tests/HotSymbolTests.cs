/*
 * JungleWild is opened with its bet tiers removed, and the server's next spin starts the hot
 * symbol. The start popup shows the symbol's bonus per bet and then gives way to the persistent
 * timer widget held by SlotsAndRewardMgr. The test then checks that the countdown runs and that
 * the bonus label follows a raised bet.
 */
using UnityEngine;
using Xunit;

public class HotSymbolTests
{
    [Fact]
    public void ASpinThatStartsTheHotSymbolShowsItsStartThenItsTimerAndItsBonusFollowsTheBet()
    {
        // JungleWild's hot symbol: icon 5, paying 0.5 per coin of the bet, for 300 seconds.
        GameConsole_pre console = SpinTests.InGame(p => { p.FindMachine(103).BetTiers = null; p.Quests.Clear(); p.NextHotSymbol = true; }, "JungleWild");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        // SymbolScr is the timer widget that stays in the scene, and it is inactive until a hot
        // symbol starts.
        HotSymbol_pre symbol = Object.FindObjectOfType<SlotsAndRewardMgr>().SymbolScr;
        Assert.False(symbol.gameObject.activeSelf);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<HotSymbolMain_pre>() != null, 10));
        // The bonus shown is 0.5 times V_PlayCost, formatted with "n0"; a bet of 2000, for
        // example, shows "$1,000".
        Assert.Equal("$" + (0.5f * slots.V_PlayCost).ToString("n0"), Object.FindObjectOfType<HotSymbolMain_pre>().SymbolLabPer.text);
        // The timer widget appears and the start popup has closed by the time it does.
        Assert.True(TestGame.WaitFor(() => symbol.gameObject.activeSelf, 5));
        Assert.Null(Object.FindObjectOfType<HotSymbolMain_pre>());
        Assert.Equal("5", symbol.SymbolSpr.spriteName);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Host.Wait(2);
        // The string range works because the timer is fixed-width mm:ss, so about four seconds
        // have passed since it started from 05:00.
        Assert.InRange(symbol.SymbolLab.text, "04:56", "04:58");

        // A higher bet: the bonus follows it.
        console.SendMessage("OnClickAdd");
        Assert.Equal("$" + (0.5f * slots.V_PlayCost).ToString("n0"), symbol.SymbolLabPer.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

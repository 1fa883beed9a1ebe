using System.Linq;
using UnityEngine;
using Xunit;

public class JackPotBetTests
{
    [Fact]
    public void EnteringTwinCrownsAddsItsJackpotBetsAndAsksForADoubleJackpotThatTheNextSpinSends()
    {
        // TwinCrowns' lobby entry lists the jackpot bets 300 and 4000 (bj), its pack the double-jackpot icons 7 and 8.
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "TwinCrowns");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        Assert.NotNull(Object.FindObjectOfType<OneJackPotBar_pre>());

        // JackPotBet shows the added bets as total bets; the bet list holds them among the level's bets.
        JackPotBet_pre bets = Object.FindObjectOfType<JackPotBet_pre>();
        Assert.NotNull(bets);
        int lines = slots.V_NowMission.OpenRule;
        Assert.Equal((300 * lines).ToString("n0") + "\n" + (4000 * lines).ToString("n0"), bets.BetLab.text);
        Assert.Equal(new long[] { 100, 200, 300, 500, 1000, 2000, 4000 }, ControlMgr.Instance.m_DBMgr.m_LvDB.m_Multiple);
        Assert.Null(Object.FindObjectOfType<DoubleJackPot_pre>());

        // Closing it opens DoubleJackPot with the two icons; picking the second closes it.
        Host.Command("click JackPotBet_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DoubleJackPot_pre>() != null, 2));
        DoubleJackPot_pre pick = Object.FindObjectOfType<DoubleJackPot_pre>();
        Assert.Equal(new[] { "7", "8" }, pick.Icons.Where(i => i.gameObject.activeSelf).Select(i => i.spriteName));
        Host.Command("click DoubleJackPot_pre.OnClickIcon 1", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DoubleJackPot_pre>() == null, 2));
        Assert.Equal(1, slots.V_SelectedDoubleJackPot);

        // The next spin posts the choice, which the server keeps for the machine; the one after does not repeat it.
        // Its pickup (the pack's jackPotAnim plays the icon's animation first) fills the collect bar to 4 of its 10.
        TestGame.Server.Player.NextOneJackPotCollect = "7-4";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "spin"), 5));
        Assert.Equal("1", TestGame.Server.Requests.Single(r => r.Action == "spin").Get("selJackpot"));
        Assert.Equal(1, TestGame.Server.Player.FindMachine(116).SelectedJackpot);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<OneJackPotBar_pre>().DiamondSlide.sliderValue == 0.4f, 5));
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.Null(TestGame.Server.Requests.Last(r => r.Action == "spin").Get("selJackpot"));
        Assert.Equal(1, TestGame.Server.Player.FindMachine(116).SelectedJackpot);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

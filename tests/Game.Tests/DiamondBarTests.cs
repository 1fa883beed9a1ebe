/*
 * Checks GemCavern's diamond bar against the server's record for machine 114, whose Diamond value
 * holds the collected count, the target and the bonus multiplier joined by underscores. The first
 * test seeds 3 of 10 and checks the count label, the slider fraction and the bonus of multiplier
 * times the spin's cost, then spins two collect icons to move the bar to 5. The second test seeds
 * 8 and fills the bar, which opens the DiamondBonus pop-up. The server pays and resets at once,
 * but the shown coins wait for the pop-up to close.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DiamondBarTests
{
    [Fact]
    public void GemCavernsDiamondBarShowsTheLobbysCountAndASpinsCollectIconsMoveIt()
    {
        // Seeds 3 of 10 collected and a bonus of 50 per coin of the spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.FindMachine(114).Diamond = "3_10_50"; }, "GemCavern");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        DiamondBar_pre bar = Object.FindObjectOfType<DiamondBar_pre>();
        // SlotsAndRewardMgr puts the bar under DiamondPlane and, for this bar, leaves the reel area where it is.
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(Vector3.zero, overlays.RewardFatherTf.localPosition);
        Assert.Equal("3/10", bar.NumLab.text);
        // 3 of 10 gives 0.3; a float slider is compared to three decimals.
        Assert.Equal(0.3f, bar.DiamondSlide.sliderValue, 3);
        Assert.Equal((50 * slots.V_PlayCost).ToString("n0"), bar.BonusLab.text);

        // Two collect icons (8) on reels that win nothing move the bar to 5 of 10, and spinning goes on.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => bar.NumLab.text == "5/10", 15));
        // 5 of 10 gives 0.5, which a float holds exactly, so == can match it.
        Assert.True(TestGame.WaitFor(() => bar.DiamondSlide.sliderValue == 0.5f, 2));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        // The server keeps the target and multiplier and stores the new count in the same form.
        Assert.Equal("5_10_50", TestGame.Server.Player.FindMachine(114).Diamond);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ASpinThatFillsTheBarOpensDiamondBonusWhichPaysIconBonusTimesTheBetOnClose()
    {
        // 8 plus the spin's three icons would be 11, but the bar stops at its target of 10.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.FindMachine(114).Diamond = "8_10_50"; }, "GemCavern");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        DiamondBar_pre bar = Object.FindObjectOfType<DiamondBar_pre>();
        long cost = slots.V_PlayCost;
        long bonus = 50 * cost;
        long coins = TestGame.Server.Player.Coins;

        // Three collect icons fill the bar (up to its 10): the server pays the bonus with the spin and starts the count again.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,2,3,4,5,6,7,8,1,2,3,4,8,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DiamondBonus_pre>() != null, 15));
        Assert.Equal("10/10", bar.NumLab.text);
        Assert.Equal(1f, bar.DiamondSlide.sliderValue);
        Assert.Equal(bonus.ToString("n0"), Object.FindObjectOfType<DiamondBonus_pre>().BonusLab.text);
        Assert.Equal(coins - cost + bonus, TestGame.Server.Player.Coins);
        Assert.Equal("0_10_50", TestGame.Server.Player.FindMachine(114).Diamond);
        // The shown coins subtract only the cost here; the bonus shows after closing.
        Assert.Equal("$" + (coins - cost).ToString("n0"), console.GoldNum.text);

        // Closing credits it: the coin counter reaches the server's balance and spinning goes on.
        Host.Command("click DiamondBonus_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DiamondBonus_pre>() == null, 2));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        // A single collect icon, so the reset count goes from 0 to 1.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,2,3,4,5,6,7,1,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => bar.NumLab.text == "1/10", 15));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

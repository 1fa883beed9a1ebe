using System.Linq;
using UnityEngine;
using Xunit;

public class JackPotBarTests
{
    [Fact]
    public void BellTowersJackpotBarShowsTheLobbysCountsAndASpinsSymbolsMoveThemAndLightAFullSlot()
    {
        // BellTower's bar (the lobby's i_j): mega 2 of 3 and bell 1 of 10; icon 6 counts for mega, 10 for bell.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.FindMachine(115).JackPot = "2_3,0_40,0_30,0_20,1_10"; }, "BellTower");
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        JackPotBar_pre bar = Object.FindObjectOfType<JackPotBar_pre>();
        // SlotsAndRewardMgr puts the bar under DiamondPlane and leaves the reel area where it is.
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(Vector3.zero, overlays.RewardFatherTf.localPosition);
        Assert.Equal(new[] { "2/3", "0/40", "0/30", "0/20", "1/10" }, bar.JackPotNumLab.Take(5).Select(l => l.text));
        Assert.False(bar.JackPotFullEff[0].activeSelf);

        // One mega and two bell symbols on reels that win nothing (the first two reels share no icon): mega is full.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,4,6,10,10,1,2,3,4,5,1";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => bar.JackPotNumLab[0].text == "3/3", 15));
        Assert.True(bar.JackPotFullEff[0].activeSelf);
        Assert.Equal("3/10", bar.JackPotNumLab[4].text);
        Assert.False(bar.JackPotFullEff[4].activeSelf);
        Assert.Equal("3_3,0_40,0_30,0_20,3_10", TestGame.Server.Player.FindMachine(115).JackPot);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * On IconVault (machine 118), CollectIconJackPotBar_pre hangs under DiamondPlane with the reels
 * moved to −55 and scaled to 0.8. A spin's collect icons (symbol 8) count into the tier that
 * NextCollectIcon picks. The counted tier's label and effect update, and BonusNowLab shows the
 * count against 5. Filling a tier to 5 and collecting once more starts it again at 1. The server
 * keeps the four counts as a comma-separated string.
 */
using UnityEngine;
using Xunit;

public class CollectIconJackPotBarTests
{
    [Fact]
    public void IconVaultsBarCountsASpinsCollectIconsIntoItsTierWhichCompletesAndStartsAgain()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "IconVault");
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        CollectIconJackPotBar_pre bar = Object.FindObjectOfType<CollectIconJackPotBar_pre>();
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(new Vector3(0, -55, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), overlays.RewardFatherTf.localScale);
        // The four tiers' counts (pl entry 21), mini to grand.
        Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { bar.BonusLab[0].text, bar.BonusLab[1].text, bar.BonusLab[2].text, bar.BonusLab[3].text });

        // Two collect icons (8) on reels that win nothing go to the major tier: its count and effect show, and spinning goes on.
        TestGame.Server.Player.NextCollectIcon = 3;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => bar.BonusLab[2].text == "2", 15));
        Assert.Equal("2/5", bar.BonusNowLab.text);
        Assert.True(bar.BonusEff[2].activeSelf);
        // Only the counted tier's effect shows.
        Assert.False(bar.BonusEff[0].activeSelf);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));

        // Three more complete it at five; the next collect into it starts it again.
        TestGame.Server.Player.NextCollectIcon = 3;
        // Three 8s take the count from 2 to 5.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,2,3,8,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => bar.BonusLab[2].text == "5", 15));
        Assert.Equal("5/5", bar.BonusNowLab.text);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        TestGame.Server.Player.NextCollectIcon = 3;
        // One 8 after a full tier restarts it: 5 becomes 1, not 6.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,2,3,4,5,6,7,1,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => bar.BonusLab[2].text == "1", 15));
        Assert.Equal("1/5", bar.BonusNowLab.text);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        // The server's string must hold only the restarted major count.
        Assert.Equal("0,0,1,0", TestGame.Server.Player.FindMachine(118).CollectIcon);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

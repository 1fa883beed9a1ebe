using System.Linq;
using UnityEngine;
using Xunit;

public class OnceJackPotBarTests
{
    [Fact]
    public void OnceUponGoldsBarShowsItsJackpotsCollectsPickupsIntoItsRowAndAJackpotCountsUpAndPaysOnClose()
    {
        // OnceUponGold's bar (pl entry 22): the values 20000, 100000, 500000 (no per-bet bases for this entry).
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "OnceUponGold");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        OnceJackPotBar_pre bar = Object.FindObjectOfType<OnceJackPotBar_pre>();
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        Assert.True(TestGame.WaitFor(() => bar.GrandValue.text == "500,000", 5));
        Assert.Equal("20,000", bar.MiniValue.text);
        Assert.Equal("100,000", bar.MajorValue.text);
        Assert.DoesNotContain(bar.SpriteCollects, s => s.activeSelf);

        // Two collect icons (8) on reels that win nothing fly to the row, which lights two slots, and spinning goes on.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => bar.GetComponentsInChildren<CollectSpriteIcon_pre>().Length == 2, 15));
        Assert.True(TestGame.WaitFor(() => bar.SpriteCollects.Count(s => s.activeSelf) == 2, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.Empty(bar.GetComponentsInChildren<CollectSpriteIcon_pre>());
        Assert.Equal(2, TestGame.Server.Player.FindMachine(117).OnceCollect);

        // The server's major jackpot on the next spin that collects: the win pop-up counts up to it and pays on close,
        // and the row starts again.
        TestGame.Server.Player.NextOnceJackPot = 2;
        JackpotPanelTests.AJackpotSpinCountsUpAndPaysOnClose(console, 100000, 2);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.Equal(1, TestGame.Server.Player.FindMachine(117).OnceCollect);
        Assert.Single(bar.SpriteCollects, s => s.activeSelf);

        // Four more fill the row's five: that wins a jackpot by itself.
        long coins = TestGame.Server.Player.Coins;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,8,3,4,5,6,7,8,8,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ComJackPotBonus_pre>() != null, 15));
        Assert.Equal(5, bar.SpriteCollects.Count(s => s.activeSelf));
        long won = slots.V_NowMission.OnceRewardNum;
        Assert.Contains(won, new long[] { 20000, 100000, 500000 });
        Assert.Equal(coins - slots.V_PlayCost + won, TestGame.Server.Player.Coins);
        Host.Command("click ComJackPotBonus_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ComJackPotBonus_pre>() == null && SpinTests.Idle(console), 10));
        Assert.DoesNotContain(bar.SpriteCollects, s => s.activeSelf);
        Assert.Equal(0, TestGame.Server.Player.FindMachine(117).OnceCollect);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

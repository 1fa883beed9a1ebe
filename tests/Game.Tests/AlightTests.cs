using System.Linq;
using UnityEngine;
using Xunit;

public class AlightTests
{
    static string[] Wilds(Alight_pre phoenix)
    {
        return Enumerable.Range(0, phoenix.transform.childCount).Select(i => phoenix.transform.GetChild(i).name).Where(n => n.StartsWith("AlightWild_")).ToArray();
    }

    [Fact]
    public void PhoenixPeakPhoenixFliesWhileTheReelsHoldAndLeavesAWildOnEachIgnitedCellUntilTheNextSpin()
    {
        // The spin's phoenix ignites cells 1 (reel 1, second cell), 7 (reel 3, second) and 12 (reel 5, first).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextAlight = "1,7,12"; }, "PhoenixPeak");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        Alight_pre phoenix = Object.FindObjectOfType<Alight_pre>();
        Assert.NotNull(phoenix);
        Assert.Equal("AlightBar", phoenix.name);
        Assert.Same(overlays.DiamondPlane.transform, phoenix.transform.parent);
        Assert.Equal(new Vector3(0, 0, 35), phoenix.transform.localPosition);
        Assert.Equal(Vector3.zero, overlays.RewardFatherTf.localPosition);
        Assert.Equal(Vector3.one, overlays.RewardFatherTf.localScale);
        Assert.False(phoenix.FlyEff.activeSelf);

        // A spin that wins nothing: the phoenix flies and the reels keep turning while it does.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => phoenix.FlyEff.activeSelf, 5));
        Assert.Equal(new[] { "1", "7", "12" }, slots.AlightIconPos.Keys);
        Assert.Equal(4.5f, slots.StopSpinTime);
        // Its flight over, a wild on each ignited cell, where the cell is, before the reels stop.
        Assert.True(TestGame.WaitFor(() => Wilds(phoenix).Length > 0, 3));
        Assert.False(SpinTests.Idle(console));
        Assert.Equal(new[] { "AlightWild_1", "AlightWild_7", "AlightWild_12" }, Wilds(phoenix));
        foreach (int cell in new[] { 1, 7, 12 })
        {
            Vector3 at = ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(cell);
            Assert.Equal(new Vector3(at.x, at.y, -5), phoenix.transform.Find("AlightWild_" + cell).localPosition);
        }
        // The reels stop, the flight ends and the wilds stay.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.False(phoenix.FlyEff.activeSelf);
        Assert.Equal(0, slots.StopSpinTime);
        Assert.Equal(3, Wilds(phoenix).Length);

        // The next spin, with no phoenix, takes them away and stops at once.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Empty(Wilds(phoenix));
        Assert.Empty(slots.AlightIconPos);
        Assert.False(phoenix.FlyEff.activeSelf);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "124");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

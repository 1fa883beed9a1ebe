using System.Linq;
using UnityEngine;
using Xunit;

public class TwoBirdWildTests
{
    [Fact]
    public void BirdsOfPreyTwoBirdsFlyToTheSpinsReelsAndTurnThemWildBeforeTheSpinEnds()
    {
        // The spin's birds turn the second and fourth reels wild.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextTwoBirdWild = "1,3"; }, "BirdsOfPrey");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        TwoBirdWild_pre birds = Object.FindObjectOfType<TwoBirdWild_pre>();
        Assert.NotNull(birds);
        Assert.Equal("TwoBirdWildBar", birds.name);
        Assert.Same(overlays.DiamondPlane.transform, birds.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        Assert.DoesNotContain(birds.BirdObj, b => b.activeSelf);

        // A spin that wins nothing: once the reels stop, two birds fly while the spin waits.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => birds.BirdObj[0].activeSelf, 15));
        Assert.Equal(2, birds.BirdObj.Count(b => b.activeSelf));
        Assert.Empty(slots.V_FlyRankNum);
        Assert.False(SpinTests.Idle(console));
        // Each flies from its place to its reel in a second, then lands.
        float[] reelX = { ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(3).x, ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(9).x };
        Vector3[] last = new Vector3[2];
        for (int i = 0; i < 100 && birds.BirdObj[0].activeSelf; i++)
        {
            last[0] = birds.BirdObj[0].transform.localPosition;
            last[1] = birds.BirdObj[1].transform.localPosition;
            TestGame.Frames(1);
        }
        Assert.InRange(last[0].x, reelX[0] - 10, reelX[0] + 10);
        Assert.InRange(last[1].x, reelX[1] - 10, reelX[1] + 10);

        // Landed: both reels are wild (11) on every cell, and the spin ends.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.DoesNotContain(birds.BirdObj, b => b.activeSelf);
        Assert.Equal("1,2,3,11,11,11,7,8,1,11,11,11,5,6,7", string.Join(",", Enumerable.Range(0, 15).Select(slots.F_GetIconByIndex)));
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "125");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

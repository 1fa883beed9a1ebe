using UnityEngine;
using Xunit;

public class CuddlyPlayTests
{
    [Fact]
    public void TeddyTownsWheelPanelCountsToItsBetScaledTargetsAndAWheelJackpotCountsUpAndPaysOnClose()
    {
        // TeddyTown's wheel panel (pl entry 6): fixed parts 50000, 200000, 1000000 and bases 10, 20, 50 per coin of the
        // spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "TeddyTown");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        CuddlyPlay_pre panel = Object.FindObjectOfType<CuddlyPlay_pre>();
        Assert.NotNull(panel);
        Assert.Same(overlays.DiamondPlane.transform, panel.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        Assert.True(TestGame.WaitFor(() => panel.GrandValue.text == (1000000 + 50 * cost).ToString("n0"), 5));
        Assert.Equal((50000 + 10 * cost).ToString("n0"), panel.MiniValue.text);
        Assert.Equal((200000 + 20 * cost).ToString("n0"), panel.MajorValue.text);

        // A higher bet: the values count up to the new targets over three seconds.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(1.5f);
        Assert.InRange(long.Parse(panel.MajorValue.text.Replace(",", "")), 200000 + 20 * cost + 1, 200000 + 20 * cost2 - 1);
        Host.Wait(2);
        Assert.Equal((200000 + 20 * cost2).ToString("n0"), panel.MajorValue.text);
        Assert.Equal((1000000 + 50 * cost2).ToString("n0"), panel.GrandValue.text);

        // The server's major wheel jackpot on a spin whose reels win nothing: the first wheel turns to it.
        TestGame.Server.Player.NextCuddlyPlay = 2;
        JackpotPanelTests.AJackpotSpinCountsUpAndPaysOnClose(console, 200000 + 20 * cost2, 2);
        Assert.Null(slots.V_NowMission.CuddlyPlayAllDate);
        Assert.Equal("0", slots.V_NowMission.CuddlyPlayOldLv);
        Assert.True(panel.TurntableAnimatorIdel[0].activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

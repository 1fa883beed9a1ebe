using UnityEngine;
using Xunit;

public class UnicornMagicTests
{
    [Fact]
    public void StarManesWheelWaitsHiddenOverTheReelsAndTurnsToTheWinningSpinsPrizeBeforeItsPopUp()
    {
        // The next paid spin that wins a line brings the unicorn game, its wheel's prize 2 (the man).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextUnicornMagic = "2"; }, "StarMane");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        UnicornMagicTurntable_pre wheel = Object.FindObjectOfType<UnicornMagicTurntable_pre>();
        Assert.NotNull(wheel);
        Assert.Equal("UnicornMagicBar", wheel.name);
        Assert.Same(overlays.DiamondPlane.transform, wheel.transform.parent);
        Assert.Equal(new Vector3(0, 95, -50), wheel.transform.localPosition);
        Assert.Equal(Vector3.one, wheel.transform.localScale);
        // The reels are left where they are.
        Assert.Equal(Vector3.zero, overlays.RewardFatherTf.localPosition);
        Assert.Equal(Vector3.one, overlays.RewardFatherTf.localScale);
        Assert.False(wheel.TurntableAll.activeSelf);

        // A spin that wins nothing brings no game: the wheel stays hidden.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Host.Wait(2);
        Assert.Null(slots.V_NowMission.UnicornMagicMiniGame);
        Assert.False(wheel.TurntableAll.activeSelf);

        // A spin whose middle row wins three 5s brings it: as the win's display ends, the wheel shows and turns.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,5,3,4,5,6,7,5,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => wheel.TurntableAll.activeSelf, 20));
        Assert.Equal(new[] { "2", "2,5,0,3,2|5,10,5", "0", "5", "2,3,5,10" }, slots.V_NowMission.UnicornMagicMiniGame);
        Host.Wait(2);
        Assert.NotEqual(180f, wheel.TurntableObj.localEulerAngles.z, 1);
        Assert.Null(Object.FindObjectOfType<UnicornMagicTurntableBonus_pre>());
        // It stops on the man's angle and hands over to the prize's pop-up (UnicornMagicTurntableBonus_pre).
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<UnicornMagicTurntableBonus_pre>() != null, 10));
        Assert.Equal(180f, wheel.TurntableObj.localEulerAngles.z, 1);
        Assert.True(Object.FindObjectOfType<UnicornMagicTurntableBonus_pre>().Man.activeSelf);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "148");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * Checks LuckyParrot's spin mission: progress taken from the seeded SpinCount and SpinWin, one set
 * winning spin that reaches the target, and a bonus that is collected once and then resets the
 * count and the slider.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpinMissionTests
{
    [Fact]
    public void TheSpinMissionFillsWithEachSpinsWinAndItsBonusIsCollectedOnceReached()
    {
        // Machine 102 starts with 5 spins and 19,600 won, so the next 400 reaches 20,000; the
        // settle wait is 7 seconds.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.FindMachine(102).SpinCount = 5; p.FindMachine(102).SpinWin = 19600; }, "LuckyParrot", 7);
        SpinMission_pre mission = Object.FindObjectOfType<SpinMission_pre>();
        Assert.True(mission.FatherObj.activeSelf);
        Assert.Equal("5/20", mission.targetCount1.text);
        Assert.Equal("Win another 400 to add 5,000 to your prize", mission.Details.text);
        Assert.False(mission.bonusCollect.activeSelf);

        // One line of three pays 500 and reaches the target.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,5,2,3,5,4,6,5,7,8,1,2,3,4,6";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => mission.bonusCollect.activeSelf, 15));
        Assert.Equal("6/20", mission.targetCount1.text);
        Assert.Equal("5,000", mission.bonus.text);
        // Waiting for idle lets the spin's own credit settle, so coins below is the balance after
        // the spin.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        long coins = TestGame.Server.Player.Coins;
        Host.Command("click SpinMission_pre.OnClickBonus", System.IO.TextWriter.Null);
        // The client balance rises at once, and the server balance follows on a later poll.
        Assert.Equal(coins + 5000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.True(TestGame.WaitFor(() => mission.targetCount1.text == "0/20", 5));
        Assert.Equal(coins + 5000, TestGame.Server.Player.Coins);
        Assert.False(mission.bonusCollect.activeSelf);
        // The slider goes back to near empty along with the count.
        Assert.True(mission.sliderObj.sliderValue < 0.1f);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

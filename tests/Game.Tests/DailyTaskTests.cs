/*
 * The test seeds three daily tasks: the first finishes after one spin, and the other two are
 * already finished. The spin pops up DailyTaskMini_pre with the task's bonus. Collecting it sends
 * collectTaskBonus with index 1. The mission list then shows the total, marks the first row
 * collected, and pays the total after the other rows are collected.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DailyTaskTests
{
    [Fact]
    public void ATaskASpinFinishesPopsUpItsBonusThenTheListPaysTheTotalOnceTheTasksAreCollected()
    {
        // One spin finishes the spin task (its target 1); the others are finished already.
        GameConsole_pre console = SpinTests.InGame(p => { p.Tasks[0].Target = 1; p.Tasks[1].Finish = p.Tasks[1].Target; p.Tasks[2].Finish = p.Tasks[2].Target; });
        SettingDB setting = ControlMgr.Instance.m_DBMgr.m_SettingDB;
        DailyTaskTips_pre tips = Object.FindObjectOfType<DailyTaskTips_pre>();
        // Before the spin, the tips show one task in progress.
        Assert.Equal("1", tips.WorkingLable.text);
        Assert.Equal(3, setting.DailyTasksDic.Count);

        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DailyTaskMini_pre>() != null, 15));
        Assert.Equal("2,000", Object.FindObjectOfType<DailyTaskMini_pre>().Bonus.text);
        // After the spin, the tips switch from in progress to finished-but-not-collected.
        Assert.False(tips.Working.activeSelf);
        Assert.True(tips.FinshedButNotCollect.activeSelf);
        // The balance is taken before the first collect, and both later checks measure from it.
        long coins = TestGame.Server.Player.Coins;
        Host.Command("click DailyTaskMini_pre.OnClickCollect", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Player.Coins == coins + 2000, 5));
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "collectTaskBonus" && r.Get("index") == "1");

        Host.Command("click GameConsole_pre.OnClickMission", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<DailyMission_pre>().Length == 3, 5));
        DailyTasks_pre list = Object.FindObjectOfType<DailyTasks_pre>();
        Assert.Equal("$ 20,000", list.AllBonusLabel.text);
        Assert.True(list.CollectTotal.activeSelf);
        DailyMission_pre first = Object.FindObjectsOfType<DailyMission_pre>().Single(r => r.name == "MissionTask_1");
        Assert.True(first.HasCollectState.activeSelf);
        Assert.Equal("1/1", first.ProgressLable.text);
        // The rows use Host's "#n" form to reach the second and third DailyMission_pre.
        Host.Command("click DailyMission_pre#2.OnClickCollect", TextWriter.Null);
        Host.Command("click DailyMission_pre#3.OnClickCollect", TextWriter.Null);
        Host.Command("click DailyTasks_pre.OnClickCollectTotal", TextWriter.Null);
        // The whole sequence, including the 2,000 already paid, must add exactly 20,000 to the
        // balance.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Player.Coins == coins + 20000, 5));
        Assert.True(list.FinshedObj.activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class FreeSpinTests
{
    [Fact]
    public void ScattersStartFreeSpinsThatRunByThemselvesAndTheSummaryCreditsTheirWin()
    {
        GameConsole_pre console = SpinTests.InGame(p => { p.NextFreeSpins = 3; p.Quests.Clear(); });
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        LevelDB level = ControlMgr.Instance.m_DBMgr.m_LvDB;
        // Reels that win nothing besides the scatters (the game's test icons go with the spin).
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinStart_pre>() != null, 15));
        Assert.Equal("3", Object.FindObjectOfType<FreeSpinStart_pre>().FreeSpinNum.text);
        Assert.Equal(98000, level.V_GetNowPoint);
        Host.Command("click FreeSpinStart_pre.OnClickStart", System.IO.TextWriter.Null);

        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => slots.V_FreeSpinNum == 2, 5));
        Assert.Equal("3", Object.FindObjectOfType<ShowFreeSpin_pre>().FreeNumAllLab.text);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() != null, 20));
        Assert.Equal(4, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        long roundWin = TestGame.Server.Player.Coins - 98000;
        Assert.Equal(roundWin.ToString("n0"), Object.FindObjectOfType<FreeSpinEnd_pre>().WinNum.text);
        Assert.Equal(TestGame.Server.Player.Coins, level.V_GetNowPoint);

        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() == null && SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.Equal(0, slots.V_FreeSpinNum);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.Equal(TestGame.Server.Player.Coins - 2000, level.V_GetNowPoint);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheMachinesRuleImageShowsForThreeSecondsAsItOpensAndThenTheGameGoesOn()
    {
        GameConsole_pre console = SpinTests.InGame(null, "LuckyParrot", 0.5f);
        ShowSpecRule_pre rule = Object.FindObjectOfType<ShowSpecRule_pre>();
        Assert.Equal("Rule", rule.SpecImg.spriteName);
        Host.Wait(2);
        Assert.False(rule.HideAnim.enabled);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShowSpecRule_pre>() == null, 3));
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 1, 5));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TwoScattersOpenThePickWhoseBoxesShowTheServersIconsInPickOrderAndItClosesItself()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.NextScatterPick = "5,13,7");
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<TwoScatterSelect_pre>() != null, 10));
        TwoScatterSelect_pre pick = Object.FindObjectOfType<TwoScatterSelect_pre>();
        Host.Wait(2.5f);
        Host.Command("click TwoScatterSelect_pre.ClickIcon2", System.IO.TextWriter.Null);
        Assert.Equal("5", pick.IconSprite[1].spriteName);
        Host.Wait(2.5f);
        Assert.Equal(new[] { "13", "5", "7" }, pick.IconSprite.Take(3).Select(i => i.spriteName));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<TwoScatterSelect_pre>() == null, 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Assert.Empty(ControlMgr.Instance.m_DBMgr.m_slotsDB.ScatterSelectIcon);
        Assert.Equal(0, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_FreeSpinNum);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

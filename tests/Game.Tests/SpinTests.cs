using System.Linq;
using UnityEngine;
using Xunit;

public class SpinTests
{
    static GameConsole_pre InGame(System.Action<GameServer.Player> setup = null)
    {
        TestGame.Start(setup);
        TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15);
        Host.Wait(2);
        Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == "LotusDreams").OnClick();
        TestGame.WaitFor(() => Application.loadedLevelName == "Game", 15);
        Host.Wait(3);
        Assert.Equal("Game", Application.loadedLevelName);
        return Object.FindObjectOfType<GameConsole_pre>();
    }

    [Fact]
    public void ASpinDebitsTheBetStopsOnTheServersIconsAndPaysTheWinningLine()
    {
        GameConsole_pre console = InGame();
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        Assert.Equal(2000, slots.V_PlayCost);
        TestGame.Server.SetNextReply("spin", "<root><result icons=\"2,5,3,3,5,4,4,5,1,1,5,2,2,5,3\" win=\"4000\" line=\"1,5,5,4000\" special=\"\" plg=\"102000\" exp=\"2000\" cutexp=\"2000\" /></root>");
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.Equal(98000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Host.Wait(10);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "101");
        Assert.Equal("5", slots.F_GetIconByIndex(1));
        Assert.Equal("2", slots.F_GetIconByIndex(0));
        Assert.Equal(1, slots.V_WinRuleNum);
        Assert.Equal(102000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal("$102,000", console.GoldNum.text);
        Assert.Equal("$4,000", console.WinNum.text);
        Assert.True(console.SpinBox2.enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BetUpDownAndMaxChangeTheCostWithinTheMachinesBets()
    {
        GameConsole_pre console = InGame();
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long start = slots.V_PlayCost;
        Host.Command("click GameConsole_pre.OnClickAdd", System.IO.TextWriter.Null);
        long up = slots.V_PlayCost;
        Assert.True(up > start);
        Host.Command("click GameConsole_pre.OnClickMinus", System.IO.TextWriter.Null);
        Assert.Equal(start, slots.V_PlayCost);
        Host.Command("click GameConsole_pre.OnClickMaxBet", System.IO.TextWriter.Null);
        Assert.Equal(ControlMgr.Instance.m_DBMgr.m_LvDB.V_MaxBet * slots.V_NowMission.OpenRule, slots.V_PlayCost);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ASpinWithFewerCoinsThanTheBetTakesNothingAndOpensTheShop()
    {
        GameConsole_pre console = InGame(p => p.Coins = 1000);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShopNew2_pre>() != null, 5));
        Assert.Equal(1000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal(1000, TestGame.Server.Player.Coins);
        Assert.Equal("$1,000", console.GoldNum.text);
    }
}

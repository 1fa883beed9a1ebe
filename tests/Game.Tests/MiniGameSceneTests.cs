using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGameSceneTests
{
    static int Count(string action)
    {
        return TestGame.Server.Requests.Count(r => r.Action == action);
    }

    [Fact]
    public void ADoubleDeckSpinOpensTheMiniGameWhosePicksMoveTheLabelsAndCardsAndItsEndPaysAndGoesBackToTheMachine()
    {
        // The next paid spin wins the mini game (three bonus icons) and a line of 2,000 (its test icons); the game's picks
        // are 200, x3, 500 and 100 (bets of 100).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextMiniGame = true; p.NextMiniGamePicks = "200,M_3,500,100"; }, "DoubleDeck");
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,1,4,5,1,6,7,1,8,3,2,4,5";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // As the win's display ends, the MiniGameStart pop-up plays and the mini game's scene opens.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MiniGameStart_pre>() != null || Application.loadedLevelName == "MiniGame", 20));
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "MiniGame", 5));
        Host.Wait(0.5f);
        RedoubleDB redouble = ControlMgr.Instance.m_DBMgr.m_RedoubleDB;
        Assert.Equal(EM_MiniGameType.SelectMutli, redouble.V_NewMiniGameInfo.GameType);
        long coins = TestGame.Server.Player.Coins;

        // The start button asks the server once, however often it is tapped.
        Host.Command("click GameBaseStart_pre.OnClickStart", System.IO.TextWriter.Null);
        Host.Command("click GameBaseStart_pre.OnClickStart", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GameBaseStart_pre>() == null, 5));
        Host.Wait(0.5f);
        Assert.Equal(1, Count("speacial"));
        Assert.Equal(coins + 2400, TestGame.Server.Player.Coins);
        Assert.Equal(coins + 2400, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);

        // Each pick turns a card showing the server's result for it, and the score and multiplier labels follow.
        InfoGetScore_pre score = Object.FindObjectOfType<InfoGetScore_pre>();
        InfoAddMulit_pre mulit = Object.FindObjectOfType<InfoAddMulit_pre>();
        string[] scores = { "200", "200", "700", "800" }, mulits = { "x1", "x3", "x3", "x3" };
        for (int i = 0; i < 4; i++)
        {
            Host.Command("click MiniPlayMgr.OnClickPick", System.IO.TextWriter.Null);
            Assert.Equal(scores[i], score.AllScoreLab.text);
            Assert.Equal(mulits[i], mulit.AddMulit.text);
        }
        pai_pre[] cards = Object.FindObjectsOfType<pai_pre>();
        Assert.Equal(new[] { "200", "M_3", "500", "100" }, cards.Select(c => c.PaiSprite.spriteName).ToArray());
        Assert.Equal(-370f, cards[3].paiPos.to.x);
        // No more picks: the multiplier flies onto the score, which shows the total, and the end panel opens.
        Host.Command("click MiniPlayMgr.OnClickPick", System.IO.TextWriter.Null);
        Assert.Equal(4, Object.FindObjectsOfType<pai_pre>().Length);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<EndWin_pre>() != null, 3));
        Host.Wait(0.1f);
        Assert.Equal("2,400", score.AllScoreLab.text);
        Assert.Equal("2,400", Object.FindObjectOfType<EndWin_pre>().LabAllScore.text);

        // Its button goes back to the machine, which shows the game's win, counts the line's once and can spin again;
        // the game is not opened again.
        Host.Command("click MiniPlayMgr.OnClickEnd", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 5));
        console = Object.FindObjectOfType<GameConsole_pre>();
        Assert.True(TestGame.WaitFor(() => console.WinNum.text == "$2,400", 2));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Host.Wait(2);
        Assert.Equal("$2,400", console.WinNum.text);
        Assert.Equal("$" + (coins + 2400).ToString("n0"), console.GoldNum.text);
        Assert.False(ControlMgr.Instance.m_DBMgr.m_slotsDB.V_IsLeftMiniGame);
        Assert.Equal(coins + 2400, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal(1, Count("speacial"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    /// <summary>Enters the machine (DoubleDeck) with a mini game left unplayed, whose picks are given: it opens at once
    /// (GameSysErr 20002) in its scene (MiniGame), and its start panel's request is answered.</summary>
    static void LeftMiniGame(string picks, string machine = "DoubleDeck", string scene = "MiniGame")
    {
        SpinTests.InGame(p => { p.Quests.Clear(); p.Machines.Single(m => m.Name == machine).MiniGamesLeft = 1; p.NextMiniGamePicks = picks; }, machine);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GameSysErr_pre>() != null, 5));
        Host.Command("click GameSysErr_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == scene, 5));
        Host.Wait(0.5f);
        Host.Command("click GameBaseStart_pre.OnClickStart", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GameBaseStart_pre>() == null, 5));
    }

    [Fact]
    public void APickOfMorePicksMovesTheEndAMissedCardStaysAndTheMultiplierTimesTheScoreIsTheServersWin()
    {
        // A pick of "P_3" makes pick 3 the last; the 0 is a miss; "M_2" doubles the coins picked.
        LeftMiniGame("300,P_3,0,M_2,200");
        InfoGetScore_pre score = Object.FindObjectOfType<InfoGetScore_pre>();
        InfoAddMulit_pre mulit = Object.FindObjectOfType<InfoAddMulit_pre>();
        for (int i = 0; i < 5; i++)
        {
            Host.Command("click MiniPlayMgr.OnClickPick", System.IO.TextWriter.Null);
            Assert.Equal(i < 3 ? "x1" : "x2", mulit.AddMulit.text);
        }
        pai_pre[] cards = Object.FindObjectsOfType<pai_pre>();
        Assert.Equal(new[] { "300", "P_3", "0", "M_2" }, cards.Select(c => c.PaiSprite.spriteName).ToArray());
        Assert.False(cards[2].paiPos.enabled);
        Assert.Equal(-340f, cards[3].paiPos.to.x);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<EndWin_pre>() != null, 3));
        Assert.Equal("600", score.AllScoreLab.text);
        Assert.Equal(600, ControlMgr.Instance.m_DBMgr.m_RedoubleDB.V_GetAllReward);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AMiniGameLeftUnplayedOpensAsTheMachineIsEnteredAndOnceItIsPlayedItIsNotOpenedAgain()
    {
        // It pays nothing, so nothing but its being played keeps the machine from opening it again.
        LeftMiniGame("0,0");
        long coins = TestGame.Server.Player.Coins;
        Host.Command("click MiniPlayMgr.OnClickPick", System.IO.TextWriter.Null);
        Host.Command("click MiniPlayMgr.OnClickPick", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<EndWin_pre>() != null, 3));
        Host.Wait(0.1f);
        Assert.Equal("0", Object.FindObjectOfType<EndWin_pre>().LabAllScore.text);
        Host.Command("click MiniPlayMgr.OnClickEnd", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 5));
        GameConsole_pre console = Object.FindObjectOfType<GameConsole_pre>();
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Null(Object.FindObjectOfType<GameSysErr_pre>());
        Assert.Equal(0, TestGame.Server.Player.Machines.Single(m => m.Name == "DoubleDeck").MiniGamesLeft);
        Assert.Equal(coins, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal(1, Count("speacial"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Theory]
    [InlineData("HighCard", "Redouble", 4, "400", true)]
    [InlineData("MatchedPair", "SameDouble", 4, "400", true)]
    [InlineData("TreasureDig", "PicksDouble", 4, "400", true)]
    [InlineData("StackedOdds", "PicksMutli", 5, "900", false)]
    public void AMachinesGameTypeOpensItsDoubleUpSceneWhereADoubleUpGameShowsItsMissesAndEndsAtTheSecond(string machine, string scene, int played, string win, bool misses)
    {
        // Types 1 to 3 play coins and misses and end at the second miss; the multiplier game (4) plays every pick.
        LeftMiniGame("100,0,300,0,500", machine, scene);
        for (int i = 0; i <= played; i++)
            Host.Command("click MiniPlayMgr.OnClickPick", System.IO.TextWriter.Null);
        Assert.Equal(played, Object.FindObjectsOfType<pai_pre>().Length);
        GameErr_pre err = Object.FindObjectOfType<GameErr_pre>();
        Assert.Equal(misses, err.err1.enabled && err.err2.enabled);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<EndWin_pre>() != null, 3));
        Host.Wait(0.1f);
        Assert.Equal(win, Object.FindObjectOfType<EndWin_pre>().LabAllScore.text);
        Host.Command("click MiniPlayMgr.OnClickEnd", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 5));
        GameConsole_pre console = Object.FindObjectOfType<GameConsole_pre>();
        Assert.True(TestGame.WaitFor(() => console.WinNum.text == "$" + win, 2));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.False(ControlMgr.Instance.m_DBMgr.m_slotsDB.V_IsLeftMiniGame);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class PoseidonTests
{
    // TridentDeep's tiles: levels 3,000 (x2, +2 picks), 8,000 (x3, +2) and 15,000 (x5), twelve prizes, three picks; the
    // server opens prizes 9, 1, 10, 0, 2, 3, 4: 5,000 reaches the first level, 6,000 the second and 1,500 the third with
    // the last pick, 16,000 x 5.
    const string Order = "9,1,10,0,2,3,4";
    const string Levels = "3000-2-2,8000-3-2,15000-5-0", Prizes = "500,800,1000,1200,1500,2000,2500,3000,4000,5000,6000,8000";

    /// <summary>Enters TridentDeep, spins a winning middle row and waits for the tiles to open and unlock.</summary>
    static PoseidonMiniGame_pre Open(out GameConsole_pre console, out long coins)
    {
        console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextPoseidon = Order; }, "TridentDeep");
        coins = TestGame.Server.Player.Coins;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,5,3,4,5,6,7,5,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<PoseidonMiniGame_pre>() != null, 20));
        Host.Wait(3.1f);
        return Object.FindObjectOfType<PoseidonMiniGame_pre>();
    }

    static void Click(int tile, float wait)
    {
        Host.Command("click PoseidonMiniGame_pre.ClickMiniGameButton" + tile, System.IO.TextWriter.Null);
        Host.Wait(wait);
    }

    [Fact]
    public void TridentDeepsWinningSpinOpensTheTilesWhosePicksRevealTheServersPrizesClimbTheLevelsAndPayOnceOnClose()
    {
        PoseidonMiniGame_pre game = Open(out GameConsole_pre console, out long coins);
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost, win = slots.V_LastWin;
        Assert.Equal(500, win);
        Assert.Equal(new[] { Levels, Prizes, "3", Order, "7", "5", "80000" }, slots.V_NowMission.AllPoseidonMiniGame);
        // The server paid the tiles with the spin.
        Assert.Equal(coins - cost + win + 80000, TestGame.Server.Player.Coins);
        Assert.Equal(new[] { "3K", "8K", "15K" }, game.Levels.Take(3).Select(l => l.text));
        Assert.Equal(new[] { "+2 PICKS", "+2 PICKS", "" }, game.Picks.Take(3).Select(l => l.text));
        Assert.Equal("3", game.Pick.text);

        // The first pick shows 5,000 and reaches the first level: x2 and two more picks.
        Click(0, 2.1f);
        Assert.Equal("$5,000", game.buttonL[0].text);
        Assert.Equal("2", game.Mult.text);
        Assert.Equal("4", game.Pick.text);
        Assert.Equal("$10,000", game.AllWin.text);
        Click(1, 0.6f);
        Click(2, 2.1f);
        Assert.Equal(new[] { "$5,000", "$800", "$6,000" }, game.buttonL.Take(3).Select(l => l.text));
        Assert.Equal("3", game.Mult.text);
        Assert.Equal("4", game.Pick.text);
        Click(3, 0.6f);
        Click(4, 0.6f);
        Click(5, 0.6f);
        Assert.False(game.BonusObj.activeSelf);
        // The last pick reaches the top level with no pick left: the other tiles show their prizes and the bonus.
        Click(6, 2.5f);
        Assert.Equal(new[] { "$500", "$1,000", "$1,200", "$1,500" }, game.buttonL.Skip(3).Take(4).Select(l => l.text));
        Assert.Equal("$3,000", game.buttonL[7].text);
        Assert.True(game.buttonL.Take(12).All(l => l.gameObject.activeSelf));
        Assert.Equal("5", game.Mult.text);
        Assert.Equal("$16,000", game.Coins.text);
        Assert.Equal("$80,000", game.AllWin.text);
        Assert.True(game.BonusObj.activeSelf);

        Assert.Equal("$" + (coins - cost + win).ToString("n0"), console.GoldNum.text);
        // Closing counts the server's total into the coins once and hands back to the spin.
        Host.Command("click PoseidonMiniGame_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.Null(slots.V_NowMission.AllPoseidonMiniGame);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<PoseidonMiniGame_pre>() == null && SpinTests.Idle(console), 10));
        TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 10);
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        Host.Wait(2);
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "156");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ALevelUpHoldsTheTilesUntilItsEffectHasPlayedAndAnyTileShowsTheNextPrizeInTheServersOrder()
    {
        PoseidonMiniGame_pre game = Open(out _, out _);
        // Tile 11 first: it shows the server's first prize, 5,000, and reaches a level.
        Click(11, 1);
        Assert.Equal("$5,000", game.buttonL[11].text);
        Assert.Equal("1", game.Mult.text);
        // A tap while the level's effect plays is ignored.
        Click(4, 1.1f);
        Assert.False(game.buttonL[4].gameObject.activeSelf);
        Assert.Equal("2", game.Mult.text);
        Assert.Equal("4", game.Pick.text);
        // Then it opens with the second prize; a tap without a level-up waits only for the reveal.
        Click(4, 0.6f);
        Assert.Equal("$800", game.buttonL[4].text);
        Click(7, 0.6f);
        Assert.Equal("$6,000", game.buttonL[7].text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

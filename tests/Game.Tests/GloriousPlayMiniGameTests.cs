using System.Linq;
using UnityEngine;
using Xunit;

public class GloriousPlayMiniGameTests
{
    static void Click(string handler)
    {
        Host.Command("click GloriousPlayMiniGame_pre." + handler, System.IO.TextWriter.Null);
    }

    /// <summary>Enters GoldenCrown and spins a winning line that wins the bonus game, its tiles revealing tiers (0 mini .. 3
    /// grand) in pick order; returns the game as it opens.</summary>
    static GloriousPlayMiniGame_pre Open(string tiers, out GameConsole_pre console)
    {
        console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextGloriousPlay = tiers; }, "GoldenCrown");
        // The middle row wins three 5s.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,5,3,4,5,6,7,5,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GloriousPlayMiniGame_pre>() != null, 20));
        return Object.FindObjectOfType<GloriousPlayMiniGame_pre>();
    }

    [Fact]
    public void GoldenCrownsWinningSpinOpensTheBonusWhoseCardTilesAndCountUpPayItsWinOnceAndHandBackTheSpin()
    {
        GloriousPlayMiniGame_pre game = Open("2,0,2,2,2", out GameConsole_pre console);
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost;
        // Four major tiles win its jackpot, fixed part 500,000 + base 25 x the cost; one mini tile 1 x the cost.
        long jackpot = 500000 + 25 * cost, win = cost + jackpot;
        string[] all = slots.V_NowMission.GloriousPlayMiniGameAll;
        Assert.Equal(new[] { "100", "2,0,2,2,2", "5", "3,4,5", cost.ToString(), jackpot.ToString(), win.ToString() }, all.Skip(2).Where((v, i) => i != 1));
        Assert.Equal("100%", Object.FindObjectOfType<GloriousPlay_pre>().CollectLab.text);
        long coins = TestGame.Server.Player.Coins - win;
        Assert.Equal("$" + coins.ToString("n0"), console.GoldNum.text);

        // The middle card shows the 5 picks, the others the other counts; then the tiles.
        UILabel[] cards = game.ChooseLable.ToArray();
        Click("OnClickChoose1");
        Assert.Equal("5", cards[1].text);
        Host.Wait(3.1f);
        Assert.Equal(new[] { "3", "5", "4" }, cards.Select(l => l.text));
        Assert.False(game.ChooseObj.activeSelf);
        Assert.True(game.MainObj.activeSelf);
        Assert.Equal("PICK 5", game.MainPick.text);
        Assert.Equal(new[] { 2, 4, 6 }.Select(v => (v * cost).ToString("n0")), Enumerable.Range(0, 3).Select(i => game.MainMinorObj.transform.Find("Lable" + i).GetComponent<UILabel>().text));

        for (int tile = 0; tile < 5; tile++)
        {
            Click("OnClickMain" + tile);
            Host.Wait(1.1f);
        }
        Assert.Equal(new[] { "major", "mini", "major", "major", "major" }, game.MainButtonObj.Take(5).Select(t => t.transform.Find("Open").GetComponent<UISprite>().spriteName));
        Assert.Equal("PICK 0", game.MainPick.text);

        // The end screen counts the win up from 0 over about five seconds.
        Host.Wait(2);
        Assert.True(game.EndObj.activeSelf);
        Assert.Equal(cost.ToString("n0"), game.EndCoins.text);
        Assert.Equal(jackpot.ToString("n0"), game.EndJackpot.text);
        Assert.True(TestGame.WaitFor(() => game.EndWin.text == win.ToString("n0"), 6));

        // Collecting counts it into the coins and hands back the spin.
        Click("OnClickClose");
        Assert.Null(Object.FindObjectOfType<GloriousPlayMiniGame_pre>());
        Assert.Null(slots.V_NowMission.GloriousPlayMiniGameAll);
        Assert.Equal("0%", Object.FindObjectOfType<GloriousPlay_pre>().CollectLab.text);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Host.Wait(2);
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Null(Object.FindObjectOfType<GloriousPlayMiniGame_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    static string Revealed(GloriousPlayMiniGame_pre game, int tile)
    {
        return game.MainButtonObj[tile].transform.Find("Open").GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void TilesRevealTheServersTiersInPickOrderWhicheverIsTouchedOneAtATimeAndLightTheirTiers()
    {
        GloriousPlayMiniGame_pre game = Open("1,1,3", out GameConsole_pre console);
        long cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost;
        Click("OnClickChoose0");
        Host.Wait(3.1f);
        Assert.Equal("PICK 3", game.MainPick.text);

        // The last tile first: the first tier, minor, unlocks; a touch during its reveal does nothing.
        Click("OnClickMain17");
        Click("OnClickMain4");
        Assert.False(game.MainButtonObj[17].transform.Find("Close").gameObject.activeSelf);
        Assert.True(game.MainButtonObj[4].GetComponent<BoxCollider>().enabled);
        Host.Wait(1.1f);
        Assert.Equal("minor", Revealed(game, 17));
        Assert.Equal("", Revealed(game, 4));
        Assert.True(game.MainMinorObj.transform.Find("UnLock").gameObject.activeSelf);
        Assert.False(game.MainMinorObj.transform.Find("Lock").gameObject.activeSelf);
        Assert.Equal("PICK 2", game.MainPick.text);

        // A second minor lights its second step, then grand unlocks and the picks are over.
        Click("OnClickMain4");
        Host.Wait(1.1f);
        Assert.Equal("minor", Revealed(game, 4));
        Assert.True(game.MainMinorObj.transform.Find("jihuo2").gameObject.activeSelf);
        Click("OnClickMain9");
        Host.Wait(1.1f);
        Assert.Equal("grand", Revealed(game, 9));
        Assert.True(game.MainGRANDObj.transform.Find("UnLock").gameObject.activeSelf);
        Assert.Equal("PICK 0", game.MainPick.text);
        Click("OnClickMain0");
        Host.Wait(1.1f);
        Assert.Equal("", Revealed(game, 0));

        // Two minor tiles pay its second step, 4 x the cost, and one grand tile its first, 4 x the cost.
        Assert.True(TestGame.WaitFor(() => game.EndObj.activeSelf, 2));
        Assert.Equal((8 * cost).ToString(), ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.GloriousPlayMiniGameAll[9]);
        Assert.True(TestGame.WaitFor(() => game.EndWin.text == (8 * cost).ToString("n0"), 6));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

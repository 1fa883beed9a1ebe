using System.Linq;
using UnityEngine;
using Xunit;

public class MedusaBonusTests
{
    const string Picks = "3,1,3,2,3,4,1,2,4,1,2,4";

    static GameConsole_pre OpenPick(out MedusaRespinGameBonus_pre pick, out long cost)
    {
        // The next paid spin that wins a line brings the pick, its tiles revealing the symbols in the server's order.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextMedusaGame = Picks; }, "SerpentIsle");
        cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost;
        // Three 5s on the middle row win line 1; as the win's display ends, the Medusa overlay opens the pick.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,5,3,4,5,6,7,5,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MedusaRespinGameBonus_pre>() != null, 20));
        pick = Object.FindObjectOfType<MedusaRespinGameBonus_pre>();
        return console;
    }

    static void Click(string handler)
    {
        Host.Command("click MedusaRespinGameBonus_pre." + handler, System.IO.TextWriter.Null);
    }

    static string[] Shown(MedusaRespinGameBonus_pre pick)
    {
        return pick.MiniGameIcon.Select(i => i.activeSelf ? i.GetComponent<UISprite>().spriteName : "-").ToArray();
    }

    [Fact]
    public void SerpentIslesPickRevealsTheServersSymbolsInPickOrderEndsOnThreeAlikeAndPaysThatPrizeOnceBeforeTheNextSpin()
    {
        GameConsole_pre console = OpenPick(out MedusaRespinGameBonus_pre pick, out long cost);
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long coins = TestGame.Server.Player.Coins;
        Assert.True(pick.MiniGame.activeSelf);
        Assert.False(pick.MiniGameWin.activeSelf);
        Assert.Equal(new[] { 5, 10, 20, 50 }.Select(m => (m * cost).ToString("n0")), pick.AllBonusLable.Select(l => l.text));
        // The server credited the line's win and the prize of symbol 3 (20 x the cost) with the spin; the coins shown
        // wait for the pick.
        long prize = 20 * cost;
        Assert.Equal(prize.ToString(), slots.V_NowMission.MedusaGameBouns);
        Assert.Equal("$" + (coins - prize).ToString("n0"), console.GoldNum.text);

        // While its start plays (two seconds) a pick does nothing; then tiles open in any order and show the server's
        // symbols in the order they are picked; symbol 3 lights its dots.
        Click("ClickMiniGameButton5");
        Assert.DoesNotContain(pick.MiniGameIcon, i => i.activeSelf);
        Host.Wait(2);
        foreach (int tile in new[] { 7, 0, 11, 4 }) Click("ClickMiniGameButton" + tile);
        Assert.Equal(new[] { "1", "-", "-", "-", "2", "-", "-", "3", "-", "-", "-", "3" }, Shown(pick));
        Assert.Equal(new[] { true, true, false }, pick.dianEff.Skip(6).Take(3).Select(d => d.activeSelf));
        Assert.False(pick.MiniGameWinBigEff[2].activeSelf);

        // The fifth pick is the third 3: the round ends, further picks do nothing, the other tiles show the rest of the
        // server's symbols dimmed, and the win panel counts up to the prize.
        Click("ClickMiniGameButton2");
        Assert.True(pick.MiniGameWinBigEff[2].activeSelf);
        Click("ClickMiniGameButton3");
        Assert.Equal("-", Shown(pick)[3]);
        Assert.True(TestGame.WaitFor(() => pick.MiniGameWin.activeSelf, 5));
        Assert.Equal(new[] { "1", "4", "3", "1", "2", "2", "4", "3", "1", "2", "4", "3" }, Shown(pick));
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f), pick.MiniGameIcon[1].GetComponent<UISprite>().color);
        Assert.True(TestGame.WaitFor(() => pick.MiniGameWinLable.text == prize.ToString("n0"), 6));

        // Closing counts the prize into the coins shown, which then are the server's (the line's win counted once),
        // and hands back; nothing more is credited, and the next spin costs its bet.
        int requests = TestGame.Server.Requests.Count;
        Click("OnClickClose");
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.Null(Object.FindObjectOfType<MedusaRespinGameBonus_pre>());
        Assert.Null(slots.V_NowMission.MedusaGameBouns);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + coins.ToString("n0"), 5));
        Host.Wait(2);
        Assert.Equal("$" + coins.ToString("n0"), console.GoldNum.text);
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        Assert.Equal(requests, TestGame.Server.Requests.Count);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Equal(coins - cost, TestGame.Server.Player.Coins);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + (coins - cost).ToString("n0"), 5));
        Assert.Null(Object.FindObjectOfType<MedusaRespinGameBonus_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * Tests StarMane's unicorn wheel bonus and the multiplier pick game that follows it. ToBonus seeds
 * the server with the wheel's prize and, optionally, the machine's pick data. It then forces a
 * winning spin and returns once the wheel pop-up exists. Each test goes from the wheel's close
 * button into the pick game or back to spinning. Results are checked through the unicorns' labels,
 * the paid multiplier, the coin label and the server's balance.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class UnicornMagicGameTests
{
    /// <summary>Enters StarMane with the unicorn game's prize and data, spins a winning line and waits for the wheel's pop-up.</summary>
    static GameConsole_pre ToBonus(string prize, string data = null)
    {
        GameConsole_pre console = SpinTests.InGame(p =>
        {
            p.Quests.Clear();
            p.NextUnicornMagic = prize;
            if (data != null) p.Machines.First(m => m.Name == "StarMane").UnicornMagic = data;
        }, "StarMane");
        // The middle row wins three 5s.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,5,3,4,5,6,7,5,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // The wheel appears only after the reels stop and the line win is shown, so the wait
        // allows up to 30 seconds.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<UnicornMagicTurntableBonus_pre>() != null, 30));
        return console;
    }

    /// <summary>
    /// Reads the text of the child named "Label" under Unicorn[i]; this index is zero-based, while
    /// OnClickUnicornN is one-based.
    /// </summary>
    static UILabel Label(UnicornMagicMiniGame_pre game, int i)
    {
        return game.Unicorn[i].transform.Find("Label").GetComponent<UILabel>();
    }

    [Fact]
    public void StarManesWheelOpensTheMultiplierGameWhosePicksRevealTheServersValuesAndPayItsMultiplierTimesTheBetOnce()
    {
        GameConsole_pre console = ToBonus("3");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost;
        UnicornMagicTurntableBonus_pre bonus = Object.FindObjectOfType<UnicornMagicTurntableBonus_pre>();
        Assert.True(bonus.xiaoyouxi.activeSelf);
        Assert.False(bonus.Wild.activeSelf || bonus.Gril.activeSelf || bonus.Man.activeSelf);
        // The console stays busy while the wheel pop-up is open, so spinning cannot resume behind
        // it.
        Assert.False(SpinTests.Idle(console));

        // START leads into the multiplier game, its multipliers on its labels.
        Host.Command("click UnicornMagicTurntableBonus_pre.OnClickClose", TextWriter.Null);
        Host.Wait(0.1f);
        UnicornMagicMiniGame_pre game = Object.FindObjectOfType<UnicornMagicMiniGame_pre>();
        Assert.NotNull(game);
        Assert.Null(Object.FindObjectOfType<UnicornMagicTurntableBonus_pre>());
        // The first four multiplier titles read x2, x3, x5 and x10.
        Assert.Equal(new[] { "x2", "x3", "x5", "x10" }, game.MultTitle.Take(4).Select(l => l.text));
        Assert.Equal(cost.ToString("n0"), game.Bet.text);
        Assert.False(SpinTests.Idle(console));

        // The picks open the group's values in order ("2,5,0,3,2": the 0 an arrow) until one comes up again.
        foreach (int n in new[] { 3, 7, 1, 12, 5 })
        {
            Host.Command("click UnicornMagicMiniGame_pre.OnClickUnicorn" + n, TextWriter.Null);
            Host.Wait(0.1f);
        }
        // The value 0 leaves its label empty and instead activates the "jiantou" child on that
        // unicorn, Unicorn[0], as well as jiantou[0].
        Assert.Equal(new[] { "2X", "5X", "", "3X", "2X" }, new[] { 2, 6, 0, 11, 4 }.Select(i => Label(game, i).text));
        Assert.True(game.Unicorn[0].transform.Find("jiantou").gameObject.activeSelf);
        Assert.True(game.jiantou[0].activeSelf);
        Assert.True(TestGame.WaitFor(() => game.BonusFei.activeSelf, 3));
        Assert.True(TestGame.WaitFor(() => game.Win.text != "", 3));
        // The paid multiplier is 5, the largest value revealed, not the repeated 2 that ends the
        // picks.
        Assert.Equal("5", game.Mult.text);
        Assert.Equal((5 * cost).ToString("n0"), game.Win.text);

        // The server paid it with the spin; collecting counts it into the coins once and hands the spin back.
        long coins = TestGame.Server.Player.Coins;
        Host.Command("click UnicornMagicMiniGame_pre.OnClickClose", TextWriter.Null);
        // Closing clears the pending mini game from the current mission at once.
        Assert.Null(slots.V_NowMission.UnicornMagicMiniGame);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + coins.ToString("n0"), 5));
        Host.Wait(3);
        // Three seconds later the label still equals the balance from before closing, so the win,
        // already paid by the spin, is never added a second time.
        Assert.Equal("$" + coins.ToString("n0"), console.GoldNum.text);
        Assert.Null(Object.FindObjectOfType<UnicornMagicMiniGame_pre>());
        Assert.False(Object.FindObjectOfType<UnicornMagicTurntable_pre>().TurntableAll.activeSelf);

        // The next spin goes as usual and brings no game.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2 && SpinTests.Idle(console), 15));
        // The second spin wins nothing and brings no wheel, so the balance drops by exactly one
        // bet.
        Assert.Equal(coins - cost, TestGame.Server.Player.Coins);
        Assert.Null(Object.FindObjectOfType<UnicornMagicTurntableBonus_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TwoArrowsMoveTheGameUpToTheNextGroupWhosePicksEndItOnARepeat()
    {
        // The data's groups are split by '|': the first group "2,0,5,0" is opened by picks 1–4,
        // and the next group begins 3, 10, 3.
        ToBonus("3", "2,0,5,0|3,10,3_0_10_2,3,5,10");
        long cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost;
        Host.Command("click UnicornMagicTurntableBonus_pre.OnClickClose", TextWriter.Null);
        Host.Wait(0.1f);
        UnicornMagicMiniGame_pre game = Object.FindObjectOfType<UnicornMagicMiniGame_pre>();
        foreach (int n in new[] { 1, 2, 3, 4 }) Host.Command("click UnicornMagicMiniGame_pre.OnClickUnicorn" + n, TextWriter.Null);
        Assert.Equal(new[] { "2X", "", "5X", "" }, Enumerable.Range(0, 4).Select(i => Label(game, i).text));
        // Revealing the second 0 in the first group activates jiantou[1], which moves the game up
        // a group.
        Assert.True(game.jiantou[1].activeSelf);
        // A second later the unicorns close again under the next group's light.
        Host.Wait(1.2f);
        Assert.All(game.Unicorn, u => Assert.Equal("", u.transform.Find("Label").GetComponent<UILabel>().text));
        // The light moves from jihuo[0] to jihuo[1] when the second group starts.
        Assert.True(game.jihuo[1].activeSelf);
        Assert.False(game.jihuo[0].activeSelf);
        foreach (int n in new[] { 1, 2, 3 }) Host.Command("click UnicornMagicMiniGame_pre.OnClickUnicorn" + n, TextWriter.Null);
        Assert.Equal(new[] { "3X", "10X", "3X" }, Enumerable.Range(0, 3).Select(i => Label(game, i).text));
        Assert.True(TestGame.WaitFor(() => game.Win.text != "", 4));
        Assert.True(game.BonusFeiEff[1].activeSelf);
        // The pick repeats 3, yet the multiplier paid is 10, the largest value revealed across
        // both groups.
        Assert.Equal("10", game.Mult.text);
        Assert.Equal((10 * cost).ToString("n0"), game.Win.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AFreeSpinPrizeShowsItsPictureAndItsStartHandsTheSpinBackWithTheLineWinCountedOnce()
    {
        GameConsole_pre console = ToBonus("1");
        UnicornMagicTurntableBonus_pre bonus = Object.FindObjectOfType<UnicornMagicTurntableBonus_pre>();
        Assert.True(bonus.Gril.activeSelf);
        Assert.False(bonus.Wild.activeSelf || bonus.Man.activeSelf || bonus.xiaoyouxi.activeSelf);
        // START cannot be clicked at first; its collider enables only about two seconds after the
        // pop-up appears.
        Assert.False(bonus.STARTCollider.enabled);
        Host.Wait(2.1f);
        Assert.True(bonus.STARTCollider.enabled);
        Host.Command("click UnicornMagicTurntableBonus_pre.OnClickClose", TextWriter.Null);
        // The free-spin prize leaves no mini game pending, so closing goes straight back to the
        // reels.
        Assert.Null(ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.UnicornMagicMiniGame);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Host.Wait(3);
        Assert.Null(Object.FindObjectOfType<UnicornMagicMiniGame_pre>());
        // After the hand-back settles, the coin label equals the server's balance, so the line win
        // was counted once.
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class MoveBarGameTests
{
    static void Click(string handler)
    {
        Host.Command("click " + handler, System.IO.TextWriter.Null);
    }

    static string[] Shown(MoveBarMniGame_pre pick)
    {
        return pick.Multiple.Select(m => m.activeSelf ? m.GetComponent<UISprite>().spriteName : "-").ToArray();
    }

    [Fact]
    public void PolarMagicsFullTopBarOpensThePickWhoseTilesRevealTheServersMultipliersInPickOrderAndItsWinStepPaysOnce()
    {
        // The next paid spin fills the top bar, which pays the pick: its tiles reveal the server's multipliers in the
        // order they are picked.
        GameConsole_pre console = SpinTests.InGame(p => { p.Level = 5; p.Quests.Clear(); p.NextMoveBarGame = "5,2,5,3,5,2,3,2,3"; }, "PolarMagic");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        MoveBar_pre top = Object.FindObjectOfType<MoveBar_pre>();
        long cost = slots.V_PlayCost;
        long coins = TestGame.Server.Player.Coins;
        // A spin that wins nothing and collects nothing: the bar fills all the same and, once it has moved, the pick opens.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,1,2,3,4,5,6,1,2,3,4,5,6,1,2";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MoveBarMniGame_pre>() != null, 20));
        MoveBarMniGame_pre pick = Object.FindObjectOfType<MoveBarMniGame_pre>();
        Assert.Equal(1, top.MoveSlider.sliderValue);
        long prize = 10 * cost, win = 5 * prize;
        Assert.Equal(1, slots.StartRewardTopCollectNum);
        Assert.Equal("$" + prize.ToString("n0"), pick.WinNumLab.text);
        Assert.Equal(coins - cost + win, TestGame.Server.Player.Coins);
        Assert.Equal("20_0_1", TestGame.Server.Player.FindMachine(104).TopCollect);
        Host.Wait(0.1f);
        Assert.DoesNotContain(top.SpriteCollects, s => s.activeSelf);

        // Tiles open in any order and show the multipliers in pick order; x5 lights its row's marks.
        foreach (int tile in new[] { 4, 1, 9, 2 }) Click("MoveBarMniGame_pre.OnClickGoto Icon" + tile);
        Assert.Equal(new[] { "2", "3", "-", "5", "-", "-", "-", "-", "5" }.Select(m => m == "-" ? m : "x" + m), Shown(pick));
        Assert.Equal(new[] { true, true, false }, new[] { "1", "2", "3" }.Select(n => pick.Title[2].transform.Find(n).gameObject.activeSelf));
        Assert.False(pick.transform.Find("Icon4").GetComponent<BoxCollider>().enabled);

        // The third x5 ends it: the other tiles show the rest of the multipliers, each three times in all, and the pick
        // closes into its win step, which shows the coins of x5.
        Click("MoveBarMniGame_pre.OnClickGoto Icon5");
        Assert.Equal(new[] { "2", "3", "2", "5", "5", "3", "2", "3", "5" }.Select(m => "x" + m), Shown(pick));
        Assert.All(pick.Main, tile => Assert.False(tile.GetComponent<BoxCollider>().enabled));
        Assert.Equal("Icon6 takes no tap\n", Host.Click("MoveBarMniGame_pre.OnClickGoto Icon6"));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MoveBarWinStep_Pre>() != null, 5));
        Assert.Null(Object.FindObjectOfType<MoveBarMniGame_pre>());
        MoveBarWinStep_Pre step = Object.FindObjectOfType<MoveBarWinStep_Pre>();
        Assert.Equal(win.ToString("n0"), step.label2.text);
        Assert.Equal("Coins", step.label3.text);
        Assert.True(step.CoinsEff[0].activeSelf);
        Assert.Equal("$" + (coins - cost).ToString("n0"), console.GoldNum.text);
        Assert.False(SpinTests.Idle(console));

        // Collecting counts the coins in once and hands back; nothing more is credited and the next spin costs its bet,
        // the bar starting again.
        int requests = TestGame.Server.Requests.Count;
        Click("MoveBarWinStep_Pre.OnClickClose");
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Assert.Null(Object.FindObjectOfType<MoveBarWinStep_Pre>());
        Assert.Equal(0, slots.StartRewardTopCollectNum);
        coins = TestGame.Server.Player.Coins;
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + coins.ToString("n0"), 5));
        Host.Wait(2);
        Assert.Equal("$" + coins.ToString("n0"), console.GoldNum.text);
        Assert.Equal(requests, TestGame.Server.Requests.Count);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,1,2,3,4,5,6,1,2,3,4,5,6,1,2";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => top.MoveSlider.sliderValue == 0, 15));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Equal(coins - cost, TestGame.Server.Player.Coins);
        Assert.Null(Object.FindObjectOfType<MoveBarMniGame_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

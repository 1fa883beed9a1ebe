/*
 * Plays saved respins on the LuckyParrot machine (102) through its free-spin choice and checks
 * that the bar, the server and the client agree on which bets are still queued. The setup stores
 * two of the player's bets as saved respins; the bar's count, the server's SavedRespins and the
 * mission's SaveRespinBet are then checked after each step. The bets are played oldest first, and
 * a respin saved during the free spins joins the back of the queue.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RespinSaveTests
{
    [Fact]
    public void LuckyParrotsBarShowsTheSavedRespinsAndPlaysOneThroughTheFreeSpinChoice()
    {
        // Filled inside the setup lambda that InGame runs, so the later asserts compare against
        // the bets the player really holds.
        long first = 0, second = 0;
        GameConsole_pre console = SpinTests.InGame(p =>
        {
            p.Quests.Clear();
           
            first = p.Bets[1];
            second = p.Bets[2];
            p.FindMachine(102).SavedRespins.AddRange(new[] { first, second });
            p.FindMachine(102).FreeSpinChoices = "1_0_5,2_0_2,3_0_9";
        }, "LuckyParrot", 0.5f);
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        SoaringEaglePlayer_pre bar = Object.FindObjectOfType<SoaringEaglePlayer_pre>();
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        // The bar sits over the reels, which keep their place and size (no InitAllTopCollect for it).
        Assert.Equal(Vector3.zero, overlays.RewardFatherTf.localPosition);
        Assert.Equal(Vector3.one, overlays.RewardFatherTf.localScale);
        Assert.Equal("2", bar.RespinNum.text);

        // The bar plays the first saved bet: checkRespinSave offers the machine's free-spin choice.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "checkRespinSave"), 5));
        Assert.Equal(first.ToString(), TestGame.Server.Requests.Single(r => r.Action == "checkRespinSave").Get("bet"));
        // The server drops the bet it is playing from its list as it answers, leaving only second.
        Assert.Equal(new[] { second }, TestGame.Server.Player.FindMachine(102).SavedRespins);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinSelect_pre>() != null, 15));
        // The client mirrors the server's queue: only the bet still waiting.
        Assert.Equal(new[] { second.ToString() }, slots.V_NowMission.SaveRespinBet);
        Host.Wait(4.5f);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        Host.Command("click FreeSpinSelect_pre.OnClickStart2", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinSelect_pre>() == null, 10));
        // The player taps spin; the choice goes with that spin, which starts the chosen count at the saved bet
        // and, in this free spin, saves a respin at that bet.
        TestGame.Server.Player.NextSaveRespin = true;
        Host.Wait(1);
        console.OnClickSpin();
        console.OnClickSpinRelease();

        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 1, 10));
        // OnClickStart2 picks the second choice, 2_0_2, whose last field matches the free-spin
        // total reached below.
        Assert.Equal("2", TestGame.Server.Requests.Last(r => r.Action == "spin").Get("selFree"));
        // The count falls to 1 because the first saved bet has been used.
        Assert.Equal("1", bar.RespinNum.text);
        Assert.Equal(first, TestGame.Server.Player.FindMachine(102).LastBet);
        Assert.True(TestGame.WaitFor(() => slots.V_FreeSpinAll == 2, 5));
        // The respin saved in this free spin, at bet first, goes after second, so the queue stays
        // in play order.
        Assert.Equal(new[] { second.ToString(), first.ToString() }, slots.V_NowMission.SaveRespinBet);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 10));
        // The newly saved respin brings the count back to 2.
        Assert.Equal("2", bar.RespinNum.text);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() != null, 15));
        // Only the two free spins were sent; no paid spin followed them.
        Assert.Equal(2, TestGame.Server.Requests.Count(r => r.Action == "spin"));

        // The round over, the bar plays the next saved bet.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "checkRespinSave") == 2, 15));
        // The oldest bet left, second, is played next, not first, which was just saved.
        Assert.Equal(second.ToString(), TestGame.Server.Requests.Last(r => r.Action == "checkRespinSave").Get("bet"));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinSelect_pre>() != null, 15));
        Assert.Equal(new[] { first.ToString() }, slots.V_NowMission.SaveRespinBet);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

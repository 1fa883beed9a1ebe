using UnityEngine;
using Xunit;

public class VampireMoneyTests
{
    [Fact]
    public void NightCastlesTopBarCountsToItsBetScaledTargetsAndAJackpotOpensItsPopUp()
    {
        // NightCastle's jackpots (pl entry 16): fixed parts 30000, 150000, 800000 and bases 5, 15, 40 per coin of the
        // spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "NightCastle");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        VampireMoneyPlayer_pre bar = Object.FindObjectOfType<VampireMoneyPlayer_pre>();
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        Assert.True(TestGame.WaitFor(() => bar.GrandValue.text == (800000 + 40 * cost).ToString("n0"), 5));
        Assert.Equal((30000 + 5 * cost).ToString("n0"), bar.MiniValue.text);
        Assert.Equal((150000 + 15 * cost).ToString("n0"), bar.MajorValue.text);

        // A higher bet: the values count up to the new targets over three seconds.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(1.5f);
        Assert.InRange(long.Parse(bar.MajorValue.text.Replace(",", "")), 150000 + 15 * cost + 1, 150000 + 15 * cost2 - 1);
        Host.Wait(2);
        Assert.Equal((150000 + 15 * cost2).ToString("n0"), bar.MajorValue.text);
        Assert.Equal((800000 + 40 * cost2).ToString("n0"), bar.GrandValue.text);

        // The server's major jackpot on a spin whose reels win nothing: the bar opens the jackpot pop-up for the major.
        WildRoseTests.AJackpotSpinOpensThePopUp(console, bar.JackPotEff, () => TestGame.Server.Player.NextVampireMoney = 2, 150000 + 15 * cost2);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

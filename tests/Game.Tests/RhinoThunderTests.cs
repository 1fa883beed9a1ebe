/*
 * Checks ThunderRidge's four-tier jackpot overlay: where it sits in the slot scene, the values it
 * shows, how they count to new targets when the bet changes, and a server-awarded minor jackpot.
 * Each shown value is a fixed part plus a per-coin base times the current spin cost. The jackpot
 * award itself goes through the shared JackpotPanelTests helper.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RhinoThunderTests
{
    [Fact]
    public void ThunderRidgesJackpotsCountToTheirBetScaledTargetsAndAThunderJackpotCountsUpAndPaysOnClose()
    {
        // ThunderRidge's jackpots (pl entry 2): fixed parts 10000, 50000, 200000, 1000000 and bases 5, 10, 20, 50 per
        // coin of the spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "ThunderRidge");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        RhinoThunderPlay_pre thunder = Object.FindObjectOfType<RhinoThunderPlay_pre>();
        Assert.NotNull(thunder);
        // The overlay hangs under the diamond plane, and the reward parent is lowered and scaled
        // to make room for it.
        Assert.Same(overlays.DiamondPlane.transform, thunder.transform.parent);
        Assert.Equal(new Vector3(0, -33, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        // The value is waited for because it counts up to its target; with a cost of 2,000 Grand
        // would show 1,100,000.
        Assert.True(TestGame.WaitFor(() => thunder.GrandValue.text == (1000000 + 50 * cost).ToString("n0"), 5));
        Assert.Equal((10000 + 5 * cost).ToString("n0"), thunder.MiniValue.text);
        Assert.Equal((50000 + 10 * cost).ToString("n0"), thunder.MinorValue.text);
        Assert.Equal((200000 + 20 * cost).ToString("n0"), thunder.MajorValue.text);

        // A higher bet: the values count up to the new targets over three seconds.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(1.5f);
        // Halfway through the three-second count the value lies strictly between the old and the
        // new target.
        Assert.InRange(long.Parse(thunder.MinorValue.text.Replace(",", "")), 50000 + 10 * cost + 1, 50000 + 10 * cost2 - 1);
        Host.Wait(2);
        Assert.Equal((50000 + 10 * cost2).ToString("n0"), thunder.MinorValue.text);
        Assert.Equal((1000000 + 50 * cost2).ToString("n0"), thunder.GrandValue.text);

        // The server's minor thunder jackpot on a spin whose reels win nothing.
        TestGame.Server.Player.NextRhinoThunder = 2;
        JackpotPanelTests.AJackpotSpinCountsUpAndPaysOnClose(console, 50000 + 10 * cost2);
        // The thunder data is cleared from the current mission once the jackpot is paid.
        Assert.Null(slots.V_NowMission.RhinoThunderData);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * Checks WaveRider's jackpot panel, which sits under the reward overlay's plane and shows five
 * jackpots. Each jackpot is a fixed part plus a base times the spin cost. Raising the bet makes
 * every value count from the old target to the new one, and a spin that wins nothing leaves the
 * values unchanged. The panel belongs to WaveRider alone: arriving from another machine's game
 * through the lobby must replace that machine's overlay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SurfCashJackpotTests
{
    [Fact]
    public void WaveRidersJackpotsCountToTheirBetScaledTargets()
    {
        // WaveRider's jackpots (pl entry 1): fixed parts 10000, 50000, 200000, 1000000, 5000000 and bases 5, 10, 20,
        // 50, 100 per coin of the spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "WaveRider");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        SurfCashJackpot_pre panel = Object.FindObjectOfType<SurfCashJackpot_pre>();
        Assert.NotNull(panel);
        Assert.Same(overlays.DiamondPlane.transform, panel.transform.parent);
        Assert.Equal(new Vector3(0, -33, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        // The mega value counts up on entry, so the test waits for it and reads the rest once it
        // lands. With a cost of 100, mega is 5000000 + 100 × 100 = 5010000, shown as "5,010,000".
        Assert.True(TestGame.WaitFor(() => panel.MegaValue.text == (5000000 + 100 * cost).ToString("n0"), 5));
        Assert.Equal((10000 + 5 * cost).ToString("n0"), panel.MiniValue.text);
        Assert.Equal((50000 + 10 * cost).ToString("n0"), panel.MinorValue.text);
        Assert.Equal((200000 + 20 * cost).ToString("n0"), panel.MajorValue.text);
        Assert.Equal((1000000 + 50 * cost).ToString("n0"), panel.GrandValue.text);

        // A higher bet: the values count up to the new targets over three seconds.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(1.5f);
        // Halfway through the count, mega lies strictly between the old and new targets, so it
        // moves gradually instead of jumping.
        Assert.InRange(long.Parse(panel.MegaValue.text.Replace(",", "")), 5000000 + 100 * cost + 1, 5000000 + 100 * cost2 - 1);
        // 3.5 seconds in all is past the three-second count.
        Host.Wait(2);
        Assert.Equal((10000 + 5 * cost2).ToString("n0"), panel.MiniValue.text);
        Assert.Equal((5000000 + 100 * cost2).ToString("n0"), panel.MegaValue.text);

        // A spin whose reels win nothing leaves them there, and spinning goes on.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 1 && SpinTests.Idle(console), 15));
        // The values still equal the new bet's targets after the spin.
        Assert.Equal((50000 + 10 * cost2).ToString("n0"), panel.MinorValue.text);
        Assert.Equal((1000000 + 50 * cost2).ToString("n0"), panel.GrandValue.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AfterAnotherMachineWaveRiderShowsOnlyItsOwnOverlay()
    {
        SpinTests.InGame(p => p.Quests.Clear(), "ThunderRidge");
        Assert.NotNull(Object.FindObjectOfType<RhinoThunderPlay_pre>());
        Host.Command("click RaceingPanel_pre.OnClickBackHome", System.IO.TextWriter.Null);
        // Waiting for mission boxes ensures the lobby is built before one is clicked.
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 10));
        Host.Wait(2);
        // Single fails if the lobby lists WaveRider more than once or not at all.
        Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == "WaveRider").OnClick();
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 15));
        Host.Wait(3);
        Assert.NotNull(Object.FindObjectOfType<SurfCashJackpot_pre>());
        // ThunderRidge's overlay must not carry over into WaveRider's game.
        Assert.Null(Object.FindObjectOfType<RhinoThunderPlay_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

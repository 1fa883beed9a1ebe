using System.Linq;
using UnityEngine;
using Xunit;

public class GloriousPlayTests
{
    // GoldenCrown's four jackpots (pl entry 7): fixed parts 20000, 100000, 500000, 2000000 and bases 5, 10, 25, 100.
    static readonly long[] Fixed = { 20000, 100000, 500000, 2000000 };
    static readonly long[] Bases = { 5, 10, 25, 100 };

    [Fact]
    public void GoldenCrownsPanelShowsItsFourJackpotsAtFixedPartPlusBaseTimesTheBetAndFollowsTheBet()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "GoldenCrown");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        GloriousPlay_pre panel = Object.FindObjectOfType<GloriousPlay_pre>();
        Assert.NotNull(panel);
        Assert.Same(overlays.DiamondPlane.transform, panel.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        for (int i = 0; i < 4; i++) Assert.Equal((Fixed[i] + Bases[i] * cost).ToString("n0"), panel.JackPotLab[i].text);

        // A higher bet moves all four.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(0.1f);
        for (int i = 0; i < 4; i++) Assert.Equal((Fixed[i] + Bases[i] * cost2).ToString("n0"), panel.JackPotLab[i].text);

        // A spin on reels that win nothing leaves them at the bet's values.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin" && r.Get("sid") == "113") == 1 && SpinTests.Idle(console), 15));
        for (int i = 0; i < 4; i++) Assert.Equal((Fixed[i] + Bases[i] * cost2).ToString("n0"), panel.JackPotLab[i].text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void GoldenCrownsLobbyTileCountsItsFourJackpotsUpTowardFixedPartPlusBaseTimesLinesTimesTheLastBet()
    {
        // The last bet per line the lobby entry carries (d) is 500; the machine plays 20 lines (r).
        TestGame.Start(p => { p.Machines.Single(m => m.Id == 113).LastBet = 500; p.Quests.Clear(); });
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
        MissionBox_pre tile = Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == "GoldenCrown");
        UnionJackpot_pre ticker = tile.GetComponentInChildren<UnionJackpot_pre>();
        Assert.NotNull(ticker);
        Assert.Null(Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == "ThunderRidge").GetComponentInChildren<UnionJackpot_pre>());
        UILabel[] labels = { ticker.MiniValue, ticker.MinorValue, ticker.MajorValue, ticker.GrandValue };
        long[] targets = Enumerable.Range(0, 4).Select(i => Fixed[i] + Bases[i] * 20 * 500).ToArray();

        // Each climbs over fifteen seconds from 0 to its target, then starts again from half of it.
        Host.Wait(1);
        long[] first = labels.Select(Shown).ToArray();
        Host.Wait(2);
        for (int i = 0; i < 4; i++) Assert.InRange(Shown(labels[i]), first[i] + 1, targets[i] - 1);
        long[] highest = new long[4];
        for (int frame = 0; frame < 700; frame++)
        {
            Host.Wait(Host.FrameTime);
            for (int i = 0; i < 4; i++) highest[i] = System.Math.Max(highest[i], Shown(labels[i]));
        }
        // It reaches its target: within a thousandth of a second's climb below it or one frame's climb past it.
        for (int i = 0; i < 4; i++) Assert.InRange(highest[i], targets[i] - targets[i] / 15000 - 1, targets[i] + targets[i] / 750);
        for (int i = 0; i < 4; i++) Assert.InRange(Shown(labels[i]), targets[i] / 2, targets[i] - 1);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    static long Shown(UILabel label)
    {
        return long.Parse(label.text.Replace(",", ""));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class ReSpinNewTests
{
    [Fact]
    public void EchoSpinsSeriesLabelsItsHeldMoneyCellsRespinsByItselfAndPaysThemAtItsEnd()
    {
        // EchoSpins's bar above the reels, which it fits under it, shows its jackpots (pl entry 18).
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "EchoSpins");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        MissionDB.MissionInfo mission = slots.V_NowMission;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        ReSpinNew_pre bar = Object.FindObjectOfType<ReSpinNew_pre>();
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        Assert.True(TestGame.WaitFor(() => bar.GrandValue.text == "1,000,000", 5));
        Assert.Equal("50,000", bar.MiniValue.text);
        Assert.Equal("200,000", bar.MajorValue.text);
        Assert.False(bar.ReSpinBigAnim.activeSelf);

        // The server's series on a paid spin whose reels win nothing: the middle cells of reels 1, 3 and 5 show the
        // money icon (20), labelled with their values (1, 2 and 3 x the spin's cost) and held.
        long coins = TestGame.Server.Player.Coins;
        long cost = slots.V_PlayCost;
        Assert.Equal(2000, cost);
        TestGame.Server.Player.NextReSpinNew = true;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => mission.RespinLockPosList.Count == 3, 15));
        Assert.Equal(new[] { 1, 7, 13 }, mission.RespinLockPosList.Keys.OrderBy(k => k));
        Assert.Equal(new[] { "$2K", "$4K", "$6K" }, Labels(mission));
        Assert.Equal("1,20,3,4,5,6,7,20,1,2,3,4,5,20,7", string.Join(",", Enumerable.Range(0, 15).Select(slots.F_GetIconByIndex)));
        Assert.Equal(coins - cost, TestGame.Server.Player.Coins);
        // The count shows the respins left, the respin bar comes in with its animation, and the respin goes by itself.
        Assert.True(TestGame.WaitFor(() => bar.ReSpinNewNumLabel.text == "2/2", 5));
        Assert.True(TestGame.WaitFor(() => bar.ReSpinBigAnim.activeSelf, 5));
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 10));
        Assert.Equal("1/2", bar.ReSpinNewNumLabel.text);
        Assert.False(bar.ReSpinBigAnim.activeSelf);

        // The first respin, free, keeps the cells and holds the top cell of reel 4 (4 x the cost) too; the other
        // icons are dimmed while the series goes on.
        Assert.True(TestGame.WaitFor(() => mission.RespinLockPosList.Count == 4, 10));
        Assert.Equal("$8K", mission.RespinLockPosList[9].GetComponent<ReSpinIconLable_pre>().ReSpinLable.text);
        Assert.Equal(new[] { "20", "20", "20", "20" }, new[] { 1, 7, 9, 13 }.Select(slots.F_GetIconByIndex));
        Assert.Contains(Object.FindObjectsOfType<SlotsIcon_pre>(), i => i.IconSprite.color.r == 0.7f);

        // The second respin ends the series: it pays the held values (20,000), the labels go one by one and the
        // coins count up to the server's; spinning goes on at a cost.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 3, 20));
        Assert.Equal(coins - cost + 20000, TestGame.Server.Player.Coins);
        Assert.True(TestGame.WaitFor(() => mission.RespinBonus == 20000, 5));
        Assert.Equal("0/2", bar.ReSpinNewNumLabel.text);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<ReSpinIconLable_pre>().Length == 2, 15));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Empty(Object.FindObjectsOfType<ReSpinIconLable_pre>());
        Assert.Empty(mission.RespinLockPosList);
        Assert.Equal(0, mission.RespinBonus);
        Assert.Equal(0, mission.RespinSpinNumNow);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.DoesNotContain(Object.FindObjectsOfType<SlotsIcon_pre>(), i => i.IconSprite.color.r == 0.7f);
        Host.Wait(5);
        Assert.Equal(3, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        coins = TestGame.Server.Player.Coins;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 4, 5));
        Assert.Equal(coins - cost, TestGame.Server.Player.Coins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    private static string[] Labels(MissionDB.MissionInfo mission)
    {
        return mission.RespinLockPosList.OrderBy(p => p.Key).Select(p => p.Value.GetComponent<ReSpinIconLable_pre>().ReSpinLable.text).ToArray();
    }
}

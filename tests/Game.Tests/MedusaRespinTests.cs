using System.Linq;
using UnityEngine;
using Xunit;

public class MedusaRespinTests
{
    [Fact]
    public void SerpentIslesMedusaSeriesHoldsItsCellsThroughRespinsThatRunByThemselvesAndEnd()
    {
        // SerpentIsle's overlay lies over the reels, which stay where they are.
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "SerpentIsle");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        MedusaRespinGame_pre medusa = Object.FindObjectOfType<MedusaRespinGame_pre>();
        Assert.NotNull(medusa);
        Assert.Same(overlays.DiamondPlane.transform, medusa.transform.parent);
        Assert.Equal(Vector3.zero, overlays.RewardFatherTf.localPosition);
        Assert.Equal(Vector3.one, overlays.RewardFatherTf.localScale);
        Assert.False(medusa.ReSpinTitle.activeSelf);
        Assert.DoesNotContain(medusa.jihuo, j => j.activeSelf);
        Assert.False(slots.V_NowMission.HasMedusaRespin);

        // The server's series on a paid spin whose reels win nothing: the middle cells of the first two reels show the
        // Medusa icon (10) and are held, the reels light and the respin title shows before the respin, which goes by itself.
        long coins = TestGame.Server.Player.Coins;
        long cost = slots.V_PlayCost;
        TestGame.Server.Player.NextMedusaRespin = true;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => medusa.LockIconFather.childCount == 2, 15));
        Assert.Equal(new[] { "MedusaLock_1", "MedusaLock_4" }, Children(medusa).Select(c => c.name));
        Assert.All(Children(medusa), c => Assert.Equal("10", c.GetComponentInChildren<UISprite>().spriteName));
        Assert.Equal("1,10,3,4,10,6", string.Join(",", Enumerable.Range(0, 6).Select(slots.F_GetIconByIndex)));
        Assert.All(medusa.jihuo, j => Assert.True(j.activeSelf));
        Assert.Equal(coins - cost, TestGame.Server.Player.Coins);
        Assert.True(TestGame.WaitFor(() => medusa.ReSpinTitle.activeSelf, 5));

        // The first respin, free, holds the third reel's middle cell too (three Medusa icons on line 1 win five times
        // the line bet); the second ends the series: the held cells and lit reels go and spinning goes on at a cost.
        Assert.True(TestGame.WaitFor(() => medusa.LockIconFather.childCount == 3, 15));
        Assert.Equal(2, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        Assert.Equal("10", slots.F_GetIconByIndex(7));
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 3, 20));
        Assert.True(TestGame.WaitFor(() => medusa.LockIconFather.childCount == 0 && SpinTests.Idle(console), 20));
        Assert.DoesNotContain(medusa.jihuo, j => j.activeSelf);
        Assert.False(slots.V_NowMission.HasMedusaRespin);
        Assert.Equal(0, slots.V_NowMission.RespinSpinNumNow);
        Host.Wait(8);
        Assert.Equal(3, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        coins = TestGame.Server.Player.Coins;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 4, 5));
        Assert.Equal(coins - cost, TestGame.Server.Player.Coins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    private static Transform[] Children(MedusaRespinGame_pre medusa)
    {
        return Enumerable.Range(0, medusa.LockIconFather.childCount).Select(i => medusa.LockIconFather.GetChild(i)).ToArray();
    }
}

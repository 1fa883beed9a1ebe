using System.Linq;
using UnityEngine;
using Xunit;

public class TwoWildBarTests
{
    static int[] Lit(GameObject[] objects)
    {
        return Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf).ToArray();
    }

    static void Spin(GameConsole_pre console, string icons)
    {
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = icons;
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
    }

    [Fact]
    public void TwinFeathersWildsLightTheirReelsDotsAndASecondWildLocksTheReelForTwoSpins()
    {
        // The first reel has collected one wild at the entry's cost (100 x 20 lines).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.FindMachine(112).CollectWilds = "1,0,0,0,0_0,0,0,0,0_2000,0,0,0,0"; }, "TwinFeathers");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr mgr = Object.FindObjectOfType<SlotsAndRewardMgr>();
        CollectWildTwoBar_pre bar = Object.FindObjectOfType<CollectWildTwoBar_pre>();
        OnlyWildTwoBar_pre reels = Object.FindObjectOfType<OnlyWildTwoBar_pre>();
        SlotsRewardMgr rewards = Object.FindObjectOfType<SlotsRewardMgr>();
        Assert.Equal(2000, slots.V_PlayCost);
        Assert.Same(mgr.DiamondPlane.transform, bar.transform.parent);
        Assert.Same(mgr.DiamondPlane.transform, reels.transform.parent);
        Assert.Equal(new Vector3(0, 180, -10), bar.transform.localPosition);
        Assert.Equal(new Vector3(0, -36, 0), mgr.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), mgr.RewardFatherTf.localScale);
        Assert.Equal(new[] { 0 }, Lit(bar.SpriteCollects));

        // Wilds (11) on the first reel, its second, and on the third, its first; no line wins. The first reel locks: both
        // its dots, its effect on both bars and its locked big wild.
        Spin(console, "11,2,3,4,5,6,11,8,1,2,3,4,5,6,7");
        Assert.Equal(new[] { 0, 1, 4 }, Lit(bar.SpriteCollects));
        Assert.Equal(new[] { 0 }, Lit(bar.chWildFristEff1));
        Assert.Equal(new[] { 0 }, Lit(reels.chWildFristEff1));
        Assert.Equal(new[] { 0 }, rewards.BigWildObjDic.Keys);
        Assert.Equal(new[] { "2", "0", "0", "0", "0" }, slots.CollectRemaining);
        Assert.Equal("0,0,1,0,0_2,0,0,0,0_2000,0,2000,0,0", TestGame.Server.Player.FindMachine(112).CollectWilds);

        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        Assert.Equal(new[] { 0, 1, 4 }, Lit(bar.SpriteCollects));
        Assert.Empty(Lit(bar.chWildFristEff1));
        Assert.Equal(new[] { 0 }, rewards.BigWildObjDic.Keys);
        Assert.Equal(new[] { "1", "0", "0", "0", "0" }, slots.CollectRemaining);
        // The lock holds at its bet: another bet takes it away, the way back brings it again.
        console.SendMessage("OnClickAdd");
        Assert.Empty(rewards.BigWildObjDic.Keys);
        Assert.Empty(Lit(bar.SpriteCollects));
        console.SendMessage("OnClickMinus");
        Assert.Equal(2000, slots.V_PlayCost);
        Assert.Equal(new[] { 0 }, rewards.BigWildObjDic.Keys);
        Assert.Equal(new[] { "1", "0", "0", "0", "0" }, slots.CollectRemaining);

        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        Assert.Equal(new[] { "0", "0", "0", "0", "0" }, slots.CollectRemaining);
        Assert.Equal(new[] { 0 }, rewards.BigWildObjDic.Keys);
        // The lock is over: the next spin takes the locked big wild away.
        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        Assert.Empty(rewards.BigWildObjDic.Keys);
        Assert.Equal("0,0,1,0,0_0,0,0,0,0_0,0,2000,0,0", TestGame.Server.Player.FindMachine(112).CollectWilds);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

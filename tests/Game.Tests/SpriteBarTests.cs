/*
 * Checks JungleWild's collect bar during free spins: one spin triggers two free spins, then a free
 * spin lands two pickup icons. The bar appears under the reward overlay's plane only once free
 * spins start. Each pickup flies to it as a CollectSpriteIcon_pre and lights one slot. After the
 * free spins end, the bar is removed and the client and server counts are both back to "0".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpriteBarTests
{
    [Fact]
    public void JungleWildsFreeSpinsShowTheCollectBarWhosePickupsFlyToItAndLightItsSlots()
    {
        // NextFreeSpins = 2 makes the server's answer to this spin grant two free spins.
        GameConsole_pre console = SpinTests.InGame(p => { p.NextFreeSpins = 2; p.Quests.Clear(); p.FindMachine(103).BetTiers = null; }, "JungleWild");
        SlotsAndRewardMgr mgr = Object.FindObjectOfType<SlotsAndRewardMgr>();
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinStart_pre>() != null, 15));
        // The bar is absent until free spins start.
        Assert.Null(Object.FindObjectOfType<SpriteBar_pre>());
        // The first free spin: two 9s (the machine's pickup icon), on the first cell and the last; no line wins.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "9,2,3,4,5,6,7,8,1,2,3,4,5,6,9";
        Host.Command("click FreeSpinStart_pre.OnClickStart", System.IO.TextWriter.Null);

        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<SpriteBar_pre>() != null, 5));
        SpriteBar_pre bar = Object.FindObjectOfType<SpriteBar_pre>();
        Assert.Same(mgr.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(new Vector3(0, 5, -30), bar.transform.localPosition);
        Assert.Equal(0, bar.SpriteCollects9.Count(s => s.activeSelf));
        // One flying icon appears for each of the two pickup icons.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<CollectSpriteIcon_pre>().Length == 2, 10));
        Assert.True(TestGame.WaitFor(() => bar.SpriteCollects9.Count(s => s.activeSelf) == 2, 5));
        // Each flying icon is gone once its slot is lit.
        Assert.Empty(Object.FindObjectsOfType<CollectSpriteIcon_pre>());
        // JungleWild's reward parent sits at y -36, while WaveRider's test expects -33 with the
        // same 0.9 scale.
        Assert.Equal(new Vector3(0, -36, 0), mgr.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), mgr.RewardFatherTf.localScale);

        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() != null, 20));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<SpriteBar_pre>() == null && SpinTests.Idle(console), 15));
        // Both the client's mission data and the server's machine record reset once free spins
        // finish.
        Assert.Equal("0", ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.CollectSprite9);
        Assert.Equal("0", TestGame.Server.Player.FindMachine(103).CollectSprite);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

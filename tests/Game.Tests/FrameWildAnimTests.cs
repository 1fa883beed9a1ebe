using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FrameWildAnimTests
{
    static void Spin(GameConsole_pre console, string icons)
    {
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = icons;
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
    }

    /// <summary>The frames a sprite shows over the next frames of the game, one a change.</summary>
    static List<string> Shown(UISprite sprite, int frames)
    {
        List<string> shown = new List<string> { sprite.spriteName };
        for (int i = 0; i < frames; i++)
        {
            TestGame.Frames(1);
            if (sprite.spriteName != shown[shown.Count - 1])
            {
                shown.Add(sprite.spriteName);
            }
        }
        return shown;
    }

    [Fact]
    public void PhoenixPeakWildsPlayTheirPacksWildFramesInALoopUntilTheNextSpinTakesThemAway()
    {
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextAlight = "1,7,12"; }, "PhoenixPeak");
        Alight_pre phoenix = Object.FindObjectOfType<Alight_pre>();
        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");

        // Each ignited cell's wild shows the pack's WildAnim frames, over and over.
        AlightWildAnim_pre[] wilds = Object.FindObjectsOfType<AlightWildAnim_pre>();
        Assert.Equal(new[] { "AlightWild_1", "AlightWild_7", "AlightWild_12" }, wilds.Select(w => w.name).OrderBy(n => n.Length).ThenBy(n => n));
        UIAtlas atlas = ControlMgr.Instance.m_AtlasMgr.F_IsResInResDic("WildAnim");
        Assert.NotNull(atlas);
        foreach (AlightWildAnim_pre wild in wilds)
        {
            Assert.Same(phoenix.transform, wild.transform.parent);
            Assert.Same(atlas, wild.AlightWildBg.atlas);
            Assert.True(wild.GetComponent<UISpriteAnimation>().loop);
        }
        List<string> shown = Shown(wilds[0].AlightWildBg, 30);
        Assert.Equal(new[] { "01", "02", "03", "04" }, atlas.GetListOfSprites().OrderBy(n => n));
        int first = shown.IndexOf("01");
        Assert.Equal(new[] { "01", "02", "03", "04", "01", "02", "03", "04" }, shown.Skip(first).Take(8));

        // The next spin, with no phoenix, takes them away.
        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        TestGame.Frames(2);
        Assert.Empty(Object.FindObjectsOfType<AlightWildAnim_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TwinFeathersLockedReelPlaysItsBigWildInALoopWhileTheLockHolds()
    {
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.FindMachine(112).CollectWilds = "1,0,0,0,0_0,0,0,0,0_2000,0,0,0,0"; }, "TwinFeathers");
        SlotsRewardMgr rewards = Object.FindObjectOfType<SlotsRewardMgr>();
        // A second wild on the first reel locks it for two spins: its big wild covers the reel.
        Spin(console, "11,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        BigRankWildAnim_pre big = rewards.BigWildObjDic[0].GetComponent<BigRankWildAnim_pre>();
        Assert.NotNull(big);
        Assert.Same(rewards.transform, big.transform.parent);
        Assert.Equal(ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(0).x, big.transform.localPosition.x);
        Assert.Equal("BigRankWildAnimBigRankWild", big.WildSpr.atlas.name);
        Assert.True(big.WildSpr.enabled);

        // EndType 1: its frames loop at 11 a second, and after its 22 frames the round starts again from the
        // first instead of destroying it: the fifth frame is followed by the first, and every 22 frames the second is.
        List<string> shown = Shown(big.WildSpr, 300);
        Assert.InRange(shown.Count, 60, 70);
        List<int> restarts = Enumerable.Range(1, shown.Count - 1).Where(i => shown[i] == "01" && shown[i - 1] == "02").ToList();
        Assert.True(restarts.Count >= 2);
        Assert.All(restarts.Skip(1).Zip(restarts), p => Assert.Equal(22, p.First - p.Second));
        Assert.All(Enumerable.Range(1, shown.Count - 1).Where(i => !restarts.Contains(i)), i => Assert.Equal((int.Parse(shown[i - 1]) % 5) + 1, int.Parse(shown[i])));
        Assert.Same(big.gameObject, rewards.BigWildObjDic[0]);

        // It stays through the locked spins and goes once the lock is over.
        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        Assert.Same(big.gameObject, rewards.BigWildObjDic[0]);
        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        Assert.Empty(rewards.BigWildObjDic.Keys);
        Assert.Empty(Object.FindObjectsOfType<BigRankWildAnim_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void BirdsOfPreyWildReelsShowTheWildEffectOnEachCellUntilTheNextSpin()
    {
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextTwoBirdWild = "1,3"; }, "BirdsOfPrey");
        TwoBirdWild_pre birds = Object.FindObjectOfType<TwoBirdWild_pre>();
        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");

        // One effect on each cell of the second and fourth reels: the first look and its base "di0".
        WildEffCylinder_pre[] effects = Object.FindObjectsOfType<WildEffCylinder_pre>();
        Vector3[] cells = new[] { 3, 4, 5, 9, 10, 11 }.Select(i => ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i)).Select(v => new Vector3(v.x, v.y, -1)).ToArray();
        Assert.Equal(cells.OrderBy(v => v.x).ThenBy(v => v.y), effects.Select(e => e.transform.localPosition).OrderBy(v => v.x).ThenBy(v => v.y));
        foreach (WildEffCylinder_pre effect in effects)
        {
            Assert.Same(birds.transform, effect.transform.parent);
            Assert.True(effect.EffObj[0].activeSelf);
            Assert.False(effect.EffObj[1].activeSelf);
            Assert.Equal("di0", effect.di.spriteName);
        }

        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        TestGame.Frames(2);
        Assert.Empty(Object.FindObjectsOfType<WildEffCylinder_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void StandingStonesStandWildsStandOneAfterTheOtherAndLoopTheirFramesAfterTheFirst()
    {
        // The spin's stand wilds are cells 4 (second reel, middle) and 10 (fourth reel, middle).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextStandWild = "4,10"; }, "StandingStones");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsRewardMgr rewards = Object.FindObjectOfType<SlotsRewardMgr>();
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 5));
        for (int i = 0; i < 1000 && Object.FindObjectOfType<StandWildAnim_pre>() == null; i++)
        {
            TestGame.Frames(1);
        }
        // In the base game the first cell's stands as the spin ends, on its reel at the reels' middle height; the other
        // waits its turn.
        StandWildAnim_pre stand = Object.FindObjectOfType<StandWildAnim_pre>();
        Assert.NotNull(stand);
        Assert.Equal("StandWild_4", stand.name);
        Assert.Same(rewards.transform, stand.transform.parent);
        Assert.Equal(new Vector3(ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(4).x, 57, -13), stand.transform.localPosition);
        Assert.Equal("10", slots.V_StandWildPos);
        Assert.False(SpinTests.Idle(console));
        TestGame.Frames(1);
        Assert.Equal("StandWildLoop", stand.AnimSprite.atlas.name);
        Assert.False(stand.EffMutil2.activeSelf);

        // Its loop: the first frame once, then from the second to its 22nd frame over and over, 11 a second.
        List<string> shown = Shown(stand.AnimSprite, 250);
        string[] round = Enumerable.Range(2, 21).Select(i => i.ToString("00")).ToArray();
        Assert.Equal(new[] { "01" }.Concat(round).Concat(round).Concat(round.Take(12)), shown);
        // Then the other's, one after the other, before the spin ends; they stand until the next spin takes them away.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Equal(new[] { "StandWild_10", "StandWild_4" }, Object.FindObjectsOfType<StandWildAnim_pre>().Select(w => w.name).OrderBy(n => n));
        Assert.Equal(new Vector3(ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(10).x, 57, -13), rewards.transform.Find("StandWild_10").localPosition);
        Assert.Equal("", slots.V_StandWildPos);
        Spin(console, "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7");
        TestGame.Frames(2);
        Assert.Empty(Object.FindObjectsOfType<StandWildAnim_pre>());
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "132");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

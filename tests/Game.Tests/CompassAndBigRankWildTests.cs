using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CompassAndBigRankWildTests
{
    /// <summary>The reel icon showing this sprite on a reel ("rowImg_n"), of those in the reels' window.</summary>
    static SlotsIcon_pre[] Showing(string sprite)
    {
        return Object.FindObjectsOfType<SlotsIcon_pre>().Where(i => i.IconSprite.spriteName == sprite).ToArray();
    }

    [Fact]
    public void ACompassStopsOnTheReplysCellTurnsItsNeedleTheReplysWayThenTurnsTheCellsThatWayWildAndGoesAndTheSpinEnds()
    {
        // CompassRose (five reels of three): a compass on cell 4 (reel 2, middle) pointing right (3), so cells 7, 10
        // and 13 (the middle of reels 3 to 5) turn wild, over reels that win nothing.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextCompassWild = "4_3"; }, "CompassRose");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<CompassWildSon_pre>() != null, 10));
        Assert.Equal(4, slots.V_CompassWildStartPos);
        Assert.Equal(3, slots.V_CompassWildDir);
        Assert.Equal(new List<int> { 7, 10, 13 }, slots.V_CompassWildEndPos);
        Assert.Equal(0, slots.V_LastWin);
        // The compass sits on its cell, whose picture is now the compass's (25); the cells keep their icons.
        CompassWildSon_pre compass = Object.FindObjectOfType<CompassWildSon_pre>();
        Assert.Equal(ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(4), compass.transform.localPosition);
        SlotsIcon_pre start = Assert.Single(Showing("25"));
        Assert.Equal("rowImg_1", start.transform.parent.name);
        Assert.Equal(new[] { 8, 3, 6 }, new[] { 7, 10, 13 }.Select(slots.F_GetIconIntByIndex));
        Assert.Empty(Showing("11"));
        Assert.False(compass.Eff[0].activeSelf);

        // Its animation's passes, then its needle turns ten times round and on to the right (a quarter turn
        // clockwise from the first way), and its effect shows.
        Assert.True(TestGame.WaitFor(() => compass.m_IfStartRotation, 3));
        Assert.True(TestGame.WaitFor(() => !compass.m_IfStartRotation, 16));
        Assert.Equal(3600 + 90, compass.m_dRotateAngle);
        Assert.InRange(compass.NorthTra.localEulerAngles.z, 269f, 271f);
        Assert.True(compass.Eff[0].activeSelf);
        Assert.Empty(Showing("11"));

        // The cells that way turn wild (data and pictures, on the compass's row), the compass goes, then the
        // effect, and the spin ends.
        Assert.True(TestGame.WaitFor(() => slots.F_GetIconIntByIndex(7) == 11, 3));
        Assert.Equal(new[] { 11, 11, 11 }, new[] { 7, 10, 13 }.Select(slots.F_GetIconIntByIndex));
        Assert.Equal(5, slots.F_GetIconIntByIndex(4));
        SlotsIcon_pre[] wilds = Showing("11");
        Assert.Equal(new[] { "rowImg_2", "rowImg_3", "rowImg_4" }, wilds.Select(w => w.transform.parent.name).OrderBy(n => n));
        Assert.All(wilds, w => Assert.Equal(start.transform.localPosition.y, w.transform.localPosition.y));
        Assert.NotNull(Object.FindObjectOfType<CompassWildSon_pre>());
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<CompassWildSon_pre>() == null, 3));
        Assert.NotNull(Object.FindObjectOfType<CompassWildMain_pre>());
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<CompassWildMain_pre>() == null, 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));

        // The next spin has no compass: its reels stop on their own icons and it ends.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Null(Object.FindObjectOfType<CompassWildMain_pre>());
        Assert.Equal(8, slots.F_GetIconIntByIndex(7));
        Assert.Empty(Showing("11"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void BigRankWildsPlayTheirEffectThenCoverTheReplysReelsWhichStayCoveredPastTheSpinsEndUntilTheNextSpin()
    {
        // RankAndFile (five reels of three): big-rank wilds on reels 2 and 4 (cells 3-5 and 9-11).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextBigRankWild = "1,3"; }, "RankAndFile");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BigRankWildMain_pre>() != null, 10));
        float started = Time.time;
        BigRankWildMain_pre main = Object.FindObjectOfType<BigRankWildMain_pre>();
        Assert.Equal(new List<int> { 3, 4, 5, 9, 10, 11 }, slots.V_BigRankWildIndex);
        // The machine's effect (SlotsSet BigRankWild 0) plays alone for five seconds.
        Assert.Equal(new[] { true, false, false }, main.BigRankWildEffs.Take(3).Select(e => e.activeSelf));
        Assert.Empty(Object.FindObjectsOfType<BigRankWildAnim_pre>());
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<BigRankWildAnim_pre>().Length > 0, 6));
        Assert.InRange(Time.time - started, 5f, 5.2f);
        Assert.True(main.BigRankWildEffs[0] == null);

        // One wild a reel, three cells tall, over the reel's cells.
        BigRankWildAnim_pre[] wilds = Object.FindObjectsOfType<BigRankWildAnim_pre>().OrderBy(w => w.transform.localPosition.x).ToArray();
        RewardConfig cells = ControlMgr.Instance.m_DBMgr.m_RewardConfig;
        Assert.Equal(new[] { cells.F_GetPosByIconIndex(3).x, cells.F_GetPosByIconIndex(9).x }, wilds.Select(w => w.transform.localPosition.x));
        Assert.All(wilds, w => Assert.Equal(59.5f, w.transform.localPosition.y));
        TestGame.Frames(1);
        Assert.All(wilds, w => Assert.Equal(new Vector3(184, 552, 1), w.WildSpr.transform.localScale));

        // Four seconds on the spin ends; the wilds stay, looping their animation, once it has ended too.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 6));
        Assert.InRange(Time.time - started, 9f, 9.5f);
        Host.Wait(5);
        Assert.Equal(2, Object.FindObjectsOfType<BigRankWildAnim_pre>().Length);
        Assert.All(wilds, w => Assert.Equal("01", w.WildSpr.spriteName));
        Assert.False(slots.V_IsNeedBigRankWild);

        // The next spin lets them go as it starts and has none of its own.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BigRankWildMain_pre>() == null, 1));
        Assert.Empty(Object.FindObjectsOfType<BigRankWildAnim_pre>());
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Null(Object.FindObjectOfType<BigRankWildMain_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

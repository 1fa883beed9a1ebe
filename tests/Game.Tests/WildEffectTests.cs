using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WildEffectTests
{
    /// <summary>The reel icons showing this sprite on a reel ("rowImg_n"), of those in the reels' window.</summary>
    static SlotsIcon_pre[] Showing(string sprite)
    {
        return Object.FindObjectsOfType<SlotsIcon_pre>().Where(i => i.IconSprite.spriteName == sprite).ToArray();
    }

    [Fact]
    public void IconWildsPlayOnTheReplysCellsThenTurnThemWildAndTheSpinEndsAndTheNextSpinClearsThem()
    {
        // PaintedMesa (five reels of three): icon wilds on cells 1, 7 and 14, over reels that win nothing.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextIconWild = "1,7,14"; }, "PaintedMesa");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<IconWildMain_pre>() != null, 10));
        IconWildMain_pre main = Object.FindObjectOfType<IconWildMain_pre>();
        Assert.Equal(new List<int> { 1, 7, 14 }, slots.V_ChangeWildIndex);
        Assert.Equal(0, slots.V_LastWin);
        // A wild animation on each named cell; the cells keep their icons for a second.
        RewardConfig cells = ControlMgr.Instance.m_DBMgr.m_RewardConfig;
        Assert.Equal(new[] { 1, 7, 14 }.Select(c => cells.F_GetPosByIconIndex(c).x),
            new[] { 1, 7, 14 }.Select(c => main.transform.Find("IconWild_" + c).localPosition.x));
        Assert.Equal(new[] { 2, 8, 7 }, new[] { 1, 7, 14 }.Select(slots.F_GetIconIntByIndex));
        Assert.Empty(Showing("11"));

        // Then the cells turn wild (data and pictures, on their reels), and a second on the spin ends.
        Assert.True(TestGame.WaitFor(() => slots.F_GetIconIntByIndex(1) == 11, 2));
        Assert.Equal(new[] { 11, 11, 11 }, new[] { 1, 7, 14 }.Select(slots.F_GetIconIntByIndex));
        Assert.Equal(new[] { 1, 1, 6 }, new[] { 0, 8, 13 }.Select(slots.F_GetIconIntByIndex));
        Assert.Equal(new[] { "rowImg_0", "rowImg_2", "rowImg_4" }, Showing("11").Select(w => w.transform.parent.name).OrderBy(n => n));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Assert.False(slots.V_IsNeedChangeWild2);
        Assert.NotNull(Object.FindObjectOfType<IconWildMain_pre>());
        // The free-spin change bar, built as the first spin started, shows none of its effects nor its flight marker.
        FreeSpinChangeBar_Pre bar = Object.FindObjectOfType<FreeSpinChangeBar_Pre>();
        Assert.DoesNotContain(bar.EffArr, e => e.activeSelf);
        Assert.False(bar.FlyTf.gameObject.activeSelf);

        // The next spin clears them and has none of its own.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<IconWildMain_pre>() == null, 1));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Empty(slots.V_ChangeWildIndex);
        Assert.Null(Object.FindObjectOfType<IconWildMain_pre>());
        // Its pack's FreeSpinChangeNum 4: the bar lights JIHUOArr[1] with the next.
        Assert.True(bar.JIHUOArr[1].activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void NtoNWildsTurnEachReelShowingTheWildWildOneAfterTheOtherAndTheSpinEnds()
    {
        // CopperCreek (five reels of three, its reels' wild picture 12): the wild (11) on cells 4 and 11, reels 2 and 4,
        // over reels that win nothing.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextNtoNWild = true; }, "CopperCreek");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,11,6,7,8,1,2,3,11,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<NtoNWildMain_pre>() != null, 10));
        Assert.Equal(0, slots.V_LastWin);

        // The first reel with the wild turns wild (data, and the pictures to the machine's), then the second.
        Assert.True(TestGame.WaitFor(() => slots.F_GetIconIntByIndex(3) == 11, 1));
        Assert.Equal(new[] { 11, 11, 11, 2, 3, 11 }, new[] { 3, 4, 5, 9, 10, 11 }.Select(slots.F_GetIconIntByIndex));
        Assert.Equal(new[] { "rowImg_1", "rowImg_1", "rowImg_1" }, Showing("12").Select(w => w.transform.parent.name));
        Assert.True(TestGame.WaitFor(() => slots.F_GetIconIntByIndex(9) == 11, 1));
        Assert.Equal(new[] { 11, 11, 11 }, new[] { 9, 10, 11 }.Select(slots.F_GetIconIntByIndex));
        Assert.Equal(new[] { 1, 2, 3, 7, 8, 1, 5, 6, 7 }, new[] { 0, 1, 2, 6, 7, 8, 12, 13, 14 }.Select(slots.F_GetIconIntByIndex));
        Assert.Equal(new[] { "rowImg_1", "rowImg_3" }, Showing("12").Select(w => w.transform.parent.name).Distinct().OrderBy(n => n));
        Assert.Equal(6, Showing("12").Length);

        // A second on it goes and the spin ends.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<NtoNWildMain_pre>() == null, 2));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Assert.False(slots.V_IfNtoNWild);

        // The next spin, the same reels without ntonwild, keeps its icons.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,11,6,7,8,1,2,3,11,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Null(Object.FindObjectOfType<NtoNWildMain_pre>());
        Assert.Equal(4, slots.F_GetIconIntByIndex(3));
        Assert.Empty(Showing("12"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ARevealOpensEachCellShowingTheMysteryIconForTwoSecondsThenGoesAndTheSpinEnds()
    {
        // VeiledIdol (five reels of three, mystery icon 9): the icon on cells 2, 6 and 13, over reels that win nothing.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextReveal = true; }, "VeiledIdol");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,9,4,5,6,9,8,1,2,3,4,5,9,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<RevealMain_pre>() != null, 10));
        float started = Time.time;
        RevealMain_pre reveal = Object.FindObjectOfType<RevealMain_pre>();
        Assert.Equal(0, slots.V_LastWin);
        Assert.False(slots.V_IfReveal);

        // An effect on each cell showing the icon, none elsewhere; the cells keep their icons.
        RewardConfig cells = ControlMgr.Instance.m_DBMgr.m_RewardConfig;
        Assert.Equal(new[] { "Reveal_13", "Reveal_2", "Reveal_6" }, reveal.GetComponentsInChildren<Transform>(true).Select(t => t.name).Where(n => n.StartsWith("Reveal_")).OrderBy(n => n));
        Assert.All(new[] { 2, 6, 13 }, c => Assert.Equal(cells.F_GetPosByIconIndex(c).x, reveal.transform.Find("Reveal_" + c).localPosition.x));
        Assert.Equal(new[] { 9, 9, 9 }, new[] { 2, 6, 13 }.Select(slots.F_GetIconIntByIndex));

        // Two seconds on it goes and the spin ends.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<RevealMain_pre>() == null, 3));
        Assert.InRange(Time.time - started, 1.9f, 2.2f);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Assert.Equal(new[] { 9, 9, 9 }, new[] { 2, 6, 13 }.Select(slots.F_GetIconIntByIndex));

        // The next spin, the same reels without reveal, opens nothing.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,9,4,5,6,9,8,1,2,3,4,5,9,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console) || Object.FindObjectOfType<RevealMain_pre>() != null, 15));
        Assert.Null(Object.FindObjectOfType<RevealMain_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheWildOnTheReelsShootsAtTheReplysCellsAndLeavesAWildOnEachThenTheSpinEndsAndTheNextSpinClearsThem()
    {
        // ArcherHill (five reels of three, SlotsSet ChangeWild shoot): the wild (11) on cell 4 shoots cells 1 and 13,
        // over reels that win nothing.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextShootWild = "1,13"; }, "ArcherHill");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        Transform reward = Object.FindObjectOfType<SlotsRewardMgr>().transform;
        RewardConfig cells = ControlMgr.Instance.m_DBMgr.m_RewardConfig;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,11,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // The wild lights up, then shoots one shot at each cell from its own.
        Assert.True(TestGame.WaitFor(() => reward.Find("wildAnim_4") != null, 10));
        float started = Time.time;
        Assert.Equal(new List<int> { 1, 13 }, slots.V_ChangeWildIndex);
        Assert.Equal(0, slots.V_LastWin);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<ShootWild_pre>().Length == 2, 2));
        Assert.InRange(Time.time - started, 1.1f, 1.4f);
        Assert.All(new[] { "wildAnimShoot_1", "wildAnimShoot_13" }, n => Assert.NotNull(reward.Find(n)));
        Assert.InRange(reward.Find("wildAnimShoot_13").localPosition.x, cells.F_GetPosByIconIndex(4).x, cells.F_GetPosByIconIndex(13).x);
        Assert.Null(reward.Find("wildAnim_13"));

        // Half a second on they reach their cells, each leaves a wild there and the shots go; the cells' icons stay.
        Assert.True(TestGame.WaitFor(() => reward.Find("wildAnim_13") != null, 1));
        Assert.Equal(cells.F_GetPosByIconIndex(13), reward.Find("wildAnim_13").localPosition);
        Assert.Equal(cells.F_GetPosByIconIndex(1), reward.Find("wildAnim_1").localPosition);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<ShootWild_pre>().Length == 0, 1));
        Assert.Equal(new[] { 2, 6 }, new[] { 1, 13 }.Select(slots.F_GetIconIntByIndex));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Assert.False(slots.V_IsNeedChangeWild);
        Assert.NotNull(reward.Find("wildAnim_13"));

        // The next spin clears the wilds and has no shots of its own.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => reward.Find("wildAnim_13") == null, 1));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Empty(slots.V_ChangeWildIndex);
        Assert.Empty(Object.FindObjectsOfType<ShootWild_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheMiddleBigIconFlicksWhileTheReelsSpinLandsOnTheMiddleCellsIconAndPlaysItsEffectWhenTheReplySays()
    {
        // GrandOrbit (five reels of three, big icon pictures 1 to 8): the middle cell (7, reel 3) shows 8, over reels
        // that win nothing; the first spin plays the big icon's effect.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextMiddleBigIcon = true; }, "GrandOrbit");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MiddleBigIconMain_pre>() != null, 10));
        float started = Time.time;
        MiddleBigIconMain_pre big = Object.FindObjectOfType<MiddleBigIconMain_pre>();
        Assert.True(slots.V_IfMiddleBigIconEvent);
        // It flicks through its pictures while the reels go on spinning, then lands on 8 and they stop.
        HashSet<string> shown = new HashSet<string>();
        Assert.False(TestGame.WaitFor(() => { shown.Add(big.BigIconSpr.spriteName); return SpinTests.Idle(console); }, 1.2f));
        Assert.True(shown.Count > 5);
        Assert.True(TestGame.WaitFor(() => Time.time - started >= 1.5f && big.BigIconSpr.spriteName == "8", 1));
        Assert.True(big.gameObject.activeSelf);
        Assert.False(big.BigIconEff.activeSelf);

        // As the spin ends its effect plays for two seconds, then it goes and the spin ends.
        Assert.True(TestGame.WaitFor(() => big.BigIconEff.activeSelf, 5));
        float effect = Time.time;
        Assert.False(SpinTests.Idle(console));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MiddleBigIconMain_pre>() == null, 3));
        Assert.InRange(Time.time - effect, 1.9f, 2.2f);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        Assert.False(slots.V_IfMiddleBigIcon);

        // A spin without the effect: the big icon lands on the middle cell's icon (3), is hidden, and goes as the spin ends.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,3,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MiddleBigIconMain_pre>() != null, 10));
        big = Object.FindObjectOfType<MiddleBigIconMain_pre>();
        Assert.True(TestGame.WaitFor(() => !big.gameObject.activeSelf, 3));
        Assert.Equal("3", big.BigIconSpr.spriteName);
        Assert.False(slots.V_IfMiddleBigIconEvent);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.True(big == null);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class ReelEffectTests
{
    [Fact]
    public void ABellTowerJackpotCountsItsWinUpOverTheReelsThenTheSpinEnds()
    {
        // BellTower's jackpot: 8 x the spin's cost, part of the spin's win.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextJackPot = true; }, "BellTower");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost;
        long coins = TestGame.Server.Player.Coins;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,4,7,8,9,1,2,3,4,5,1";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<JackPotMain_pre>() != null, 15));
        JackPotMain_pre jackpot = Object.FindObjectOfType<JackPotMain_pre>();
        Assert.Equal(8 * cost, slots.V_LastWin);
        Assert.Equal(coins - cost + 8 * cost, TestGame.Server.Player.Coins);
        Assert.True(jackpot.JackPotEff.activeSelf);
        Host.Wait(1);
        Assert.InRange(long.Parse(jackpot.WinLab.text.Replace(",", "")), 1, 8 * cost - 1);
        Host.Wait(1.1f);
        Assert.Equal((8 * cost).ToString("n0"), jackpot.WinLab.text);

        // After its show it is gone and the spin ends.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<JackPotMain_pre>() == null, 3));
        Assert.False(slots.V_JackPotValue);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ACoinSquaresPositionBonusLabelsItsCellsAndMarksThemOverTheReelsThenTheSpinEnds()
    {
        // The position bonus on cells 1, 5 and 12 (reel x 3 + row), which show 18 and each pay the spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextPositionBonus = "1,5,12"; }, "CoinSquares");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost;
        long coins = TestGame.Server.Player.Coins;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<PositionBonusMain_pre>() != null, 15));
        PositionBonusMain_pre bonus = Object.FindObjectOfType<PositionBonusMain_pre>();
        Assert.Equal(new[] { 1, 5, 12 }, slots.V_PositionBonusPos);
        Assert.Equal(new[] { "18", "18", "18" }, new[] { 1, 5, 12 }.Select(slots.F_GetIconByIndex));
        Assert.Equal(3 * cost, slots.V_LastWin);
        Assert.Equal(coins + 2 * cost, TestGame.Server.Player.Coins);
        // The reels label each bonus cell with what it pays, and the bonus marks each cell with it.
        Assert.Equal(3, Object.FindObjectsOfType<Slots_RowPre>().Sum(r => r.GetComponentsInChildren<UILabel>().Count(l => l.text == "$" + cost.ToString("n0"))));
        Assert.Equal(new[] { "PositionBonus_1", "PositionBonus_5", "PositionBonus_12" }, bonus.GetComponentsInChildren<UILabel>().Select(l => l.name));
        Assert.All(bonus.GetComponentsInChildren<UILabel>(), l => Assert.Equal(cost.ToString("n0"), l.text));

        // After its show it is gone and the spin ends.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<PositionBonusMain_pre>() == null, 4));
        Assert.False(slots.V_IfPositionBonusOnce);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void StandingIdolsStandWildsStandOnTheirCellsWithTheStandingIconsUntilTheNextSpin()
    {
        // Stand wilds on cells 4 and 10 (reel x 3 + row), which show the wild 11; the pack's LongIcon stands an icon
        // animation on each cell showing 5 (cell 12 here).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextStandWild = "4,10"; }, "StandingIdols");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<StandWildAnim_pre>().Length == 2, 15));
        Assert.Equal(new[] { "StandWild_10", "StandWild_4" }, Object.FindObjectsOfType<StandWildAnim_pre>().Select(w => w.name).OrderBy(n => n));
        Assert.Equal(new[] { "11", "11" }, new[] { 4, 10 }.Select(slots.F_GetIconByIndex));
        Assert.Equal("StandWild", Object.FindObjectOfType<StandWildAnim_pre>().AnimSprite.atlas.name);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<RewardAnim256_pre>() != null, 2));
        Assert.All(Object.FindObjectsOfType<RewardAnim256_pre>(), a =>
        {
            Assert.Equal("StandIcon_12", a.name);
            Assert.Equal("IconStandWild", a.AnimSpr.atlas.name);
        });
        Assert.Equal(string.Empty, slots.V_StandWildPos);

        // The spin ends with them standing; the next spin clears them.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.Equal(2, Object.FindObjectsOfType<StandWildAnim_pre>().Length);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<StandWildAnim_pre>() == null && Object.FindObjectOfType<RewardAnim256_pre>() == null, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ATileHallBlockShowsOneIconOnItsCellsAndItsAnimationOverThemUntilTheNextSpin()
    {
        // A three by three block from cell 3 (reel 1, row 0): reels 2 to 4 show cell 3's icon, 4.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextCombBlock = "3"; }, "TileHall");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<CombBlockAnim_pre>() != null, 15));
        CombBlockAnim_pre block = Object.FindObjectOfType<CombBlockAnim_pre>();
        Assert.Equal(EM_IconBlockType.Same3x3, slots.V_IconBlock);
        Assert.Equal("1,2,3,4,4,4,4,4,4,4,4,4,5,6,7", string.Join(",", Enumerable.Range(0, 15).Select(slots.F_GetIconByIndex)));
        // It lies over the block, from its top left cell's corner, playing the pack's frames of its type.
        Vector3 cell = ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(3);
        Assert.Equal(new Vector3(cell.x - 92, cell.y + 92, -21), block.transform.localPosition);
        Assert.Equal("Same3x3", block.AnimSprite.atlas.name);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.NotNull(Object.FindObjectOfType<CombBlockAnim_pre>());

        // The next spin, without a block, clears it.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<CombBlockAnim_pre>() == null, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Null(Object.FindObjectOfType<CombBlockAnim_pre>());
        Assert.Equal(EM_IconBlockType.None, slots.V_IconBlock);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AGrandFacesBigAnimationPlaysOnceOverItsCellsThenTheSpinEnds()
    {
        // A big animation from cell 3 (reel 1, row 0): reels 2 to 4 show cell 3's icon, 4.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextBigIconAdmin = "3"; }, "GrandFaces");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BigIconAnim_pre>() != null, 15));
        BigIconAnim_pre big = Object.FindObjectOfType<BigIconAnim_pre>();
        Assert.Equal("1,2,3,4,4,4,4,4,4,4,4,4,5,6,7", string.Join(",", Enumerable.Range(0, 15).Select(slots.F_GetIconByIndex)));
        // It lies from the top left cell's corner, playing the pack's frames of its type.
        Vector3 cell = ControlMgr.Instance.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(3);
        Assert.Equal(new Vector3(cell.x - slots.V_RowPexL / 2, cell.y + slots.V_RowPexW / 2, -10), big.transform.localPosition);
        Assert.Equal("BigAdmin3x3", big.AnimSprite.atlas.name);
        Assert.Equal(EM_BigAdminType.None, slots.V_BigIconAdminType);

        // Its frames played, it is gone, and the spin ends without playing it again.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BigIconAnim_pre>() == null, 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.Null(Object.FindObjectOfType<BigIconAnim_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

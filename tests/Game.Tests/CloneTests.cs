using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CloneTests
{
    /// <summary>The pictures a reel shows in the reels' window, top cell first (hidden ones left out).</summary>
    static string[] Shown(int reel)
    {
        Slots_5_4Pre panel = Object.FindObjectOfType<Slots_5_4Pre>();
        Transform row = new[] { panel.Row_1, panel.Row_2, panel.Row_3, panel.Row_4, panel.Row_5 }[reel];
        float cell = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_RowPexW;
        return row.GetComponentsInChildren<SlotsIcon_pre>()
            .Select(i => new { i.IconSprite, y = i.transform.localPosition.y + i.transform.parent.localPosition.y })
            .Where(i => i.IconSprite.enabled && Mathf.Abs(i.y) <= cell + 0.5f)
            .OrderBy(i => i.y).Select(i => i.IconSprite.spriteName).ToArray();
    }

    static string[] Cells(SlotsMachineDB slots, int reel)
    {
        return Enumerable.Range(reel * 3, 3).Select(slots.F_GetIconByIndex).ToArray();
    }

    [Fact]
    public void AReelsCloneSlidesOntoTheNextReelWhichStopsOnTheClonesIconAndTheSpinEnds()
    {
        // MirrorReels (five reels of three): the spin clones the second reel with the wild 9, over reels that win nothing.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextClone = "1"; }, "MirrorReels");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        Slots_5_4Pre panel = Object.FindObjectOfType<Slots_5_4Pre>();
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();

        // The second reel lands and its clone starts on it, over its hidden cells; the third reel's cells are the
        // clone's icon already, and the reels after it wait.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<Slots_Clone>() != null, 10));
        Slots_Clone clone = Object.FindObjectOfType<Slots_Clone>();
        Assert.Equal(new Dictionary<int, int> { { 1, 9 } }, slots.V_ChangeIcon);
        Assert.Equal("Clone_1", clone.name);
        Assert.Same(panel.transform, clone.transform.parent);
        Assert.Equal(panel.Row_2.localPosition, clone.transform.localPosition);
        Assert.Equal(new[] { "1", "2", "3" }, Shown(0));
        Assert.Empty(Shown(1));
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "9", "9", "9", "2", "3", "4", "5", "6", "7" }, Enumerable.Range(0, 15).Select(slots.F_GetIconByIndex));
        Assert.Equal(0, slots.V_LastWin);
        Host.Wait(0.5f);
        Assert.NotEqual(new[] { "9", "9", "9" }, Shown(2));
        Assert.False(SpinTests.Idle(console));

        // It slides one reel to the right in a second; the third reel then stops on its three cells of 9, the second
        // shows its own cells again, and the spin ends with the clone gone.
        Assert.True(TestGame.WaitFor(() => !clone.ClonePosition.enabled, 1));
        Assert.Equal(new Vector3(184, 0, -50), clone.ClonePosition.transform.localPosition);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(clone == null);
        Assert.Equal(new[] { "4", "5", "6" }, Shown(1));
        Assert.Equal(new[] { "9", "9", "9" }, Shown(2));
        Assert.Equal(new[] { "2", "3", "4" }, Shown(3));
        Assert.Equal(new[] { "5", "6", "7" }, Shown(4));

        // The next spin has no clone: its reels stop on their own icons and it ends.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        Assert.Empty(slots.V_ChangeIcon);
        Assert.Null(Object.FindObjectOfType<Slots_Clone>());
        for (int reel = 0; reel < 5; reel++)
        {
            Assert.Equal(Cells(slots, reel), Shown(reel));
        }
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheLastReelsCloneRewritesTheReelBeforeItAndTheNextSpinEndsOnlyOnceItsReelsHaveLanded()
    {
        // The last reel's clone slides left, onto the fourth reel, which has already stopped.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextClone = "4"; }, "MirrorReels");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<Slots_Clone>() != null, 10));
        Slots_Clone clone = Object.FindObjectOfType<Slots_Clone>();
        Assert.Equal("Clone_4", clone.name);
        Assert.Equal(new[] { "2", "3", "4" }, Shown(3));
        Assert.Equal(new[] { "9", "9", "9" }, Cells(slots, 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.Equal(new Vector3(-184, 0, -50), clone.ClonePosition.transform.localPosition);
        Assert.Equal(new[] { "9", "9", "9" }, Shown(3));
        Assert.Equal(new[] { "5", "6", "7" }, Shown(4));
        Assert.True(TestGame.WaitFor(() => clone == null, 1));

        // The next spin's end waits for its last reel, which shows the spin's icons.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => !SpinTests.Idle(console), 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        for (int reel = 0; reel < 5; reel++)
        {
            Assert.Equal(Cells(slots, reel), Shown(reel));
        }
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

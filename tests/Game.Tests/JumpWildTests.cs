using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JumpWildTests
{
    [Fact]
    public void JumpWildsHopAlongTheReplysPathsLeavingEachStopsSymbolEndOnTheLastStopAndTheSpinEnds()
    {
        // Hopscotch (five reels of four, cells numbered four a reel): two jumpers, over reels that win nothing. The first
        // starts on cell 5 (reel 2, second cell), leaves a wild on 14 and a moving wild on 3 (reel 1, last cell); the
        // second starts on 10, leaves nothing on 9 and a moving wild on 16 (reel 5, first cell).
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextJumpWild = "5-14_1,3_2|10-9_0,16_2"; }, "Hopscotch");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        RewardConfig cells = ControlMgr.Instance.m_DBMgr.m_RewardConfig;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7,8,1,2,3,4";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        for (int i = 0; i < 500 && Object.FindObjectsOfType<JumpEffArr_pre>().Length < 2; i++) TestGame.Frames(1);
        JumpEffArr_pre[] jumpers = Object.FindObjectsOfType<JumpEffArr_pre>().OrderBy(j => j.PosArr[0]).ToArray();
        Assert.Equal(2, jumpers.Length);
        Assert.Equal(new[] { 5, 10 }, slots.JumpWildIconPos.Keys.OrderBy(k => k));
        Transform bar = Object.FindObjectOfType<JumpWild_pre>().transform;

        // Where each jumper rests between hops, frame by frame, until the last one has reported back.
        var rests = jumpers.ToDictionary(j => j, j => new List<Vector2>());
        for (int i = 0; i < 800 && slots.JumpWildIconPos.Count > 0; i++)
        {
            foreach (JumpEffArr_pre j in jumpers)
            {
                Vector2 at = new Vector2(j.transform.localPosition.x, j.transform.localPosition.y);
                if (!j.DiaPointAnim.enabled && (rests[j].Count == 0 || rests[j].Last() != at)) rests[j].Add(at);
            }
            TestGame.Frames(1);
        }
        Assert.Empty(slots.JumpWildIconPos);
        Vector2 Cell(int index) { Vector3 v = cells.F_GetPosByIconIndex(index); return new Vector2(v.x, v.y); }
        Assert.Equal(new[] { Cell(5), Cell(14), Cell(3) }, rests[jumpers[0]]);
        Assert.Equal(new[] { Cell(10), Cell(9), Cell(16) }, rests[jumpers[1]]);

        // A wild on each start and on 14, nothing on 9; the moving wilds keep the pieces that fit on the reels (on 3
        // the ones up and right, on 16 the ones down and left), and all of them play once the last jumper is done.
        Vector2 At(Transform t) { return new Vector2(t.localPosition.x, t.localPosition.y); }
        List<Transform> left = bar.Cast<Transform>().Where(t => t.GetComponent<JumpEffArr_pre>() == null && t.name != "JumpFreespinMultEff").ToList();
        Assert.Equal(new[] { Cell(5), Cell(10), Cell(14) }.OrderBy(v => v.x).ThenBy(v => v.y),
            left.Where(t => t.GetComponent<JumpWildAnim_pre>() != null).Select(At).OrderBy(v => v.x).ThenBy(v => v.y));
        List<Transform> moving = left.Where(t => t.GetComponent<JumpWildAnim_pre>() == null).ToList();
        Assert.Equal(2, moving.Count);
        Assert.Equal(new[] { "JumpMoveWildAnim2", "JumpMoveWildAnim4" }, moving.Single(t => At(t) == Cell(3)).Cast<Transform>().Select(t => t.name));
        Assert.Equal(new[] { "JumpMoveWildAnim1", "JumpMoveWildAnim3" }, moving.Single(t => At(t) == Cell(16)).Cast<Transform>().Select(t => t.name));
        Assert.DoesNotContain(left, t => At(t) == Cell(9));
        Assert.All(left.SelectMany(t => t.GetComponentsInChildren<UISpriteAnimation>()), a => Assert.True(a.enabled));
        // Each shows the pack's WildAnim frames.
        Assert.All(left.SelectMany(t => t.GetComponentsInChildren<JumpWildAnim_pre>()), w => Assert.Equal(new[] { "01", "02", "03", "04" },
            w.JumpWildBg.atlas.GetListOfSprites().OrderBy(n => n)));

        // The reels stop and the spin ends; the symbols stay until the next spin clears them with their jumpers.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 8));
        Assert.Equal(0, slots.V_LastWin);
        Assert.Equal(2 + 5, bar.Cast<Transform>().Count(t => t.name != "JumpFreespinMultEff"));
        console.OnClickSpin();
        console.OnClickSpinRelease();
        TestGame.Frames(2);
        Assert.Empty(Object.FindObjectsOfType<JumpEffArr_pre>());
        Assert.Empty(Object.FindObjectsOfType<JumpWildAnim_pre>());
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

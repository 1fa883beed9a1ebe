using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

public class WildPropTests
{
    /// <summary>The highlights WildPropMain_pre sends: (rounds left, cell).</summary>
    class Rounds : EventHandler
    {
        public List<(int Round, int Cell)> Sent = new List<(int, int)>();

        public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
        {
            if (Parameter1 != "0") Sent.Add((int.Parse(Parameter1), int.Parse(Parameter2)));
        }
    }

    [Fact]
    public void AWildPropHighlightsRandomCellsRoundByRoundThenLandsOnTheReplysCellsWhichStayWildAndTheSpinEnds()
    {
        // MagicWand (five reels of four): the spin's wild prop on cells 2 (reel 1, third cell), 9 (reel 3, second)
        // and 16 (reel 5, first), over reels that win nothing.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextWildProp = "2,9,16"; }, "MagicWand");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        Rounds rounds = new Rounds();
        ControlMgr.Instance.m_EventMgr.RegisterEvent(EM_GAMEEVENT.PropWildAnim, rounds);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7,8,1,2,3,4";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        for (int i = 0; i < 500 && Object.FindObjectOfType<WildPropMain_pre>() == null; i++) TestGame.Frames(1);
        Assert.NotNull(Object.FindObjectOfType<WildPropMain_pre>());
        Assert.Equal(new List<int> { 2, 9, 16 }, slots.V_UseWildResult);
        Assert.Equal(0, slots.V_LastWin);
        // Seeded from here, the random rounds are the same each run.
        Random.InitState(9);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<WildPropMain_pre>() == null, 15));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));

        // 15 to 19 rounds of three different cells each, counting down to the last round on the reply's cells.
        List<int> counts = rounds.Sent.Select(s => s.Round).ToList();
        int first = counts[0];
        Assert.InRange(first, 15, 19);
        Assert.Equal(Enumerable.Range(1, first).Reverse().SelectMany(r => Enumerable.Repeat(r, 3)), counts);
        Assert.Equal(new[] { 2, 9, 16 }, rounds.Sent.Where(s => s.Round == 1).Select(s => s.Cell));
        List<(int Round, int Cell)> random = rounds.Sent.Where(s => s.Round > 1).ToList();
        Assert.All(random.GroupBy(s => s.Round), g => Assert.Equal(3, g.Select(s => s.Cell).Distinct().Count()));
        Assert.All(random, s => Assert.InRange(s.Cell, 0, slots.V_AllIconCount - 1));
        // Every cell may be drawn, the last one too.
        Assert.Contains(random, s => s.Cell == slots.V_AllIconCount - 1);

        // The reply's cells keep the prop's wild (reel, and place on it); every other highlight showed its icon again.
        SlotsIcon_pre[] wilds = Object.FindObjectsOfType<SlotsIcon_pre>().Where(i => i.IconSprite.spriteName == "Wild5_4").ToArray();
        Assert.Equal(new[] { "rowImg_0", "rowImg_2", "rowImg_4" }, wilds.Select(w => w.transform.parent.name).OrderBy(n => n));
        float RowOf(string reel) { return wilds.Single(w => w.transform.parent.name == reel).transform.localPosition.y; }
        Assert.Equal(RowOf("rowImg_0") - 2 * slots.V_RowPexW, RowOf("rowImg_2") - slots.V_RowPexW);
        Assert.Equal(RowOf("rowImg_0") - 2 * slots.V_RowPexW, RowOf("rowImg_4"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TestMoveFliesItsCurveThroughItsTurnToItsEndInItsTimeThenStartsOverWithTheNextEase()
    {
        SpinTests.InGame(p => p.Quests.Clear(), "MagicWand");
        GameObject flyer = new GameObject("TestMove");
        TestMove_pre move = flyer.AddComponent<TestMove_pre>();
        move.IndexList = new[] { (int)EaseType.Linear, (int)EaseType.EaseOutQuad, (int)EaseType.EaseInOutSine };
        move.m_end = new Vector3(100, -200, 0);
        TestGame.Frames(1);
        // Start: from where it is, through (-300, 250), to the end, in 4 to 5 seconds.
        float time = move.m_time, start = Time.time;
        Assert.InRange(time, 4f, 5f);
        Vector3 turn = move.m_next;
        Assert.Equal(new Vector3(-300, 250, 0), turn);

        for (int loop = 1; loop <= 2; loop++)
        {
            float nearest = float.MaxValue;
            Vector3 last = flyer.transform.localPosition;
            while (move.index < loop && Time.time - start < time + 1)
            {
                last = flyer.transform.localPosition;
                nearest = Mathf.Min(nearest, (last - turn).magnitude);
                TestGame.Frames(1);
            }
            // It passed through its turn, reached its end when its time ran out, and starts over from (600, 300)
            // with the next ease of its list and a new turn and time.
            Assert.Equal(loop, move.index);
            Assert.InRange(Time.time - start, time - 0.03f, time + 0.03f);
            Assert.True(nearest < 6, "nearest to the turn: " + nearest);
            Assert.True((last - move.m_end).magnitude < 6, "last step before the end: " + last);
            Assert.Equal(new Vector3(600, 300, 0), flyer.transform.localPosition);
            Assert.Equal((EaseType)move.IndexList[loop], move.m_ease);
            time = move.m_time;
            start = Time.time;
            turn = move.m_next;
            Assert.InRange(time, 4f, 5f);
            Assert.InRange(turn.x, -300f, 500f);
            Assert.InRange(turn.y, -200f, 300f);
        }
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChangeWildEffectTests
{
    /// <summary>Spins into cells 1, 7 and 13 (the middle of reels 1, 3 and 5) turning wild over the given reels, which win
    /// nothing, and waits for the collect effect T to start; the wilds' appearance (cell, seconds after the effect).</summary>
    static T SpinIntoChangeWild<T>(string machine, string icons, List<(int Cell, float Time)> wilds, out GameConsole_pre console, out float start) where T : Component
    {
        console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextChangeWild = "1,7,13"; }, machine);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = icons;
        console.OnClickSpin();
        console.OnClickSpinRelease();
        for (int i = 0; i < 500 && Object.FindObjectOfType<T>() == null; i++) TestGame.Frames(1);
        T effect = Object.FindObjectOfType<T>();
        Assert.NotNull(effect);
        Assert.Equal("CollectEffs", effect.name);
        Assert.Equal(new List<int> { 1, 7, 13 }, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_ChangeWildIndex);
        start = Time.time;
        TestGame.Frames(1);
        return effect;
    }

    /// <summary>Runs frames until the effect is gone (at most 10 s), noting when each cell's wild appears; the seconds it
    /// lasted.</summary>
    static float RunUntilGone(Component effect, List<(int Cell, float Time)> wilds, float start)
    {
        GameObject reward = GameObject.Find("RewardPanel");
        while (effect != null && Time.time - start < 10)
        {
            foreach (Transform t in reward.transform)
            {
                if (t.name.StartsWith("wildAnim_") && !wilds.Any(w => "wildAnim_" + w.Cell == t.name))
                {
                    wilds.Add((int.Parse(t.name.Substring(9)), Time.time - start));
                }
            }
            TestGame.Frames(1);
        }
        return Time.time - start;
    }

    /// <summary>The spin ends, and the next clears the wilds.</summary>
    static void SpinEndsAndTheNextClearsTheWilds(GameConsole_pre console)
    {
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.Equal(0, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_LastWin);
        Assert.False(ControlMgr.Instance.m_DBMgr.m_slotsDB.V_IsNeedChangeWild);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        TestGame.Frames(2);
        Assert.DoesNotContain(GameObject.Find("RewardPanel").transform.Cast<Transform>(), t => t.name.StartsWith("wildAnim_"));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
    }

    [Fact]
    public void TntBlowsUpTheCellsShowingNineteenAndTwentyAsTheWildsComeReelByReelFromTheRightThenGoesAfterSixSeconds()
    {
        // DynamiteGulch: icon 19 on cell 4, icon 20 on cell 10.
        List<(int Cell, float Time)> wilds = new List<(int, float)>();
        Changing8_pre tnt = SpinIntoChangeWild<Changing8_pre>("DynamiteGulch", "1,2,3,4,19,6,7,8,1,2,20,4,5,6,7", wilds, out GameConsole_pre console, out float start);
        Assert.Equal(new[] { "4_19", "10_20" }, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.MinersTNTPos);
        // The small explosion on 19's cell, the big one on 20's; no other.
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, tnt.BoomUI.Length).Where(i => tnt.BoomUI[i].activeSelf));
        Assert.Equal(new[] { 10 }, Enumerable.Range(0, tnt.BigBoomUI.Length).Where(i => tnt.BigBoomUI[i].activeSelf));

        float lasted = RunUntilGone(tnt, wilds, start);
        Assert.InRange(lasted, 6f - 0.03f, 6f + 0.05f);
        // From reel 5 to reel 1, one reel each 0.8 s.
        Assert.Equal(new[] { 13, 7, 1 }, wilds.Select(w => w.Cell));
        Assert.InRange(wilds[0].Time, 0.8f - 0.05f, 0.8f + 0.05f);
        Assert.InRange(wilds[2].Time - wilds[1].Time, 1.6f - 0.05f, 1.6f + 0.05f);
        SpinEndsAndTheNextClearsTheWilds(console);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void WolvesRunForTheirSymbolsEachFadingAfterHalfItsTimeAndASecondAsTheWildsComeThenGoAfterFiveAndAHalfSeconds()
    {
        List<(int Cell, float Time)> wilds = new List<(int, float)>();
        Changing12_pre wolves = SpinIntoChangeWild<Changing12_pre>("WolfHollow", "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7", wilds, out GameConsole_pre console, out float start);
        Assert.Equal(new[] { "19-2", "18-4", "17-6" }, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.WolfWild);
        // Symbol 19 is the first wolf, 18 the second, 17 the third; the fourth (16) does not run.
        Assert.Equal(new[] { true, true, true, false }, wolves.WolfRun.Take(4).Select(w => w.activeSelf));
        Assert.Equal(new[] { 2f, 3f, 4f }, wolves.WolfRun.Take(3).Select(w => w.GetComponent<TweenAlpha>().delay));
        Assert.All(wolves.WolfRun.Take(3), w => Assert.True(w.GetComponent<TweenAlpha>().enabled));

        float lasted = RunUntilGone(wolves, wilds, start);
        Assert.InRange(lasted, 5.5f - 0.03f, 5.5f + 0.05f);
        // After 3.5 s, one reel a frame from reel 1.
        Assert.Equal(new[] { 1, 7, 13 }, wilds.Select(w => w.Cell));
        Assert.InRange(wilds[0].Time, 3.5f - 0.05f, 3.5f + 0.1f);
        SpinEndsAndTheNextClearsTheWilds(console);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheBuffaloShowsTheIconsItTurnedWildThenItsTitleAndGoesAfterFourSeconds()
    {
        List<(int Cell, float Time)> wilds = new List<(int, float)>();
        Changing13_pre buffalo = SpinIntoChangeWild<Changing13_pre>("StampedeRun", "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7", wilds, out GameConsole_pre console, out float start);
        // Cells 1, 7 and 13 showed 2, 8 and 6.
        Assert.Equal(new[] { "1,7,13", "2,8,6" }, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.RagingBuffaloData);
        Assert.True(buffalo.AnimIcon.activeSelf);
        Assert.False(buffalo.Title.activeSelf);
        Assert.Equal(new[] { "2", "8", "6" }, buffalo.IconArr.Where(i => i.gameObject.activeSelf).Select(i => i.spriteName));
        Assert.Equal(3, buffalo.IconArr.Count(i => i.gameObject.activeSelf));
        while (Time.time - start < 2.05f) TestGame.Frames(1);
        // After 2 s the title takes the icons' place.
        Assert.False(buffalo.AnimIcon.activeSelf);
        Assert.True(buffalo.Title.activeSelf);

        float lasted = RunUntilGone(buffalo, wilds, start);
        Assert.InRange(lasted, 4f - 0.03f, 4f + 0.05f);
        // After 1.1 s, from reel 5 to reel 1, one reel each 0.4 s.
        Assert.Equal(new[] { 13, 7, 1 }, wilds.Select(w => w.Cell));
        // The next spin's start clears the buffalo's data.
        SpinEndsAndTheNextClearsTheWilds(console);
        Assert.Null(ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.RagingBuffaloData);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

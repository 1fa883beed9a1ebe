using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FrameLoopTests
{
    [Fact]
    public void FreeBetAnimPlaysIconEightsSheetSixteenLoopsThenDestroysItself()
    {
        SpinTests.InGame(p => p.Quests.Clear());
        GameObject anim = new GameObject("FreeBetAnim");
        FreeBetAnim_pre free = anim.AddComponent<FreeBetAnim_pre>();
        free.WildSpr = anim.AddComponent<UISprite>();
        // A one-frame model sheet: each frame shown is one loop.
        free.WildAtlas = new GameObject("WildAtlas").AddComponent<UIAtlas>();
        free.WildAtlas.spriteList.Add(new UISpriteData { name = "01" });
        free.Init(8);
        TestGame.Frames(1);

        // Icon 8's sheet from the machine's pack, on a copy of the model atlas, at 8 frames a second.
        Assert.Equal("icon_8_Anim", free.WildSpr.atlas.name);
        Assert.Equal("icon_8_Anim", free.WildSpr.atlas.texture.name);
        Assert.Equal("01", free.WildSpr.spriteName);
        float start = Time.time;
        while (anim != null && Time.time - start < 5) TestGame.Frames(1);
        // 16 loops of 1/8 s, then it is gone.
        Assert.True(anim == null, "still playing after 5 s");
        Assert.InRange(Time.time - start, 2f - 0.03f, 2f + 0.05f);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ParticleSystemTestShowsEachEntrysCopiesForFiveSecondsInTurnRestingOnePeriodBeforeStartingOver()
    {
        SpinTests.InGame(p => p.Quests.Clear());
        GameObject holder = new GameObject("ParticleSystemTest");
        ParticleSystemTest_pre test = holder.AddComponent<ParticleSystemTest_pre>();
        test.ParticleList = new[] { new GameObject("Sparks"), new GameObject("Smoke"), new GameObject("Stars") };
        test.Nums = new[] { 2, 1, 3 };
        test.m_IfCreate = true;

        // What it shows: (entry, count) of its children.
        string Shown()
        {
            List<Transform> children = holder.transform.Cast<Transform>().ToList();
            return string.Join(",", children.GroupBy(c => c.name).Select(g => g.Key + "x" + g.Count()));
        }
        List<(float Time, string Shown)> changes = new List<(float, string)>();
        float start = Time.time;
        string last = Shown();
        while (Time.time - start < 25.5f)
        {
            TestGame.Frames(1);
            if (Shown() != last)
            {
                last = Shown();
                changes.Add((Time.time - start, last));
            }
        }

        // Every 5 s the last batch goes and the next entry's count comes, at -100 under it; after the last
        // entry one period shows nothing, then the first comes again.
        Assert.Equal(new[] { "Sparks(Clone)x2", "Smoke(Clone)x1", "Stars(Clone)x3", "", "Sparks(Clone)x2" }, changes.Select(c => c.Shown));
        for (int i = 0; i < changes.Count; i++)
        {
            Assert.InRange(changes[i].Time, 5 * (i + 1) - 0.01f, 5 * (i + 1) + 0.03f * (i + 1));
        }
        Assert.All(holder.transform.Cast<Transform>(), c => Assert.Equal(new Vector3(0, 0, -100), c.localPosition));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

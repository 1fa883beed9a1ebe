/*
 * PolarMagic (machine 104) seeds four dragon counters and a top collect bar. In each "a_b_c_d"
 * counter entry, the third field is the current count shown in DragonsNGo and the fourth is the
 * target shown in DragonsNAll, as the asserts read them. The first field is the symbol that moves
 * the counter: 8 moves the first counter and 10 the third. A counter that reaches its target shows
 * its ring (DragonsNAround). Both bars hang under DiamondPlane, and the server saves the new
 * strings after the spin.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectBarTests
{
    [Fact]
    public void PolarMagicsCollectBarsShowAndASpinsPickupsMoveTheDragonCounterWithItsRingAndFillTheTopBar()
    {
        GameConsole_pre console = SpinTests.InGame(p => { p.Level = 5; p.Quests.Clear(); p.FindMachine(104).Dragons = "8_0_2_5,9_0_0_5,10_1_0_5,20_1_0_5"; p.FindMachine(104).TopCollect = "4_2_0"; }, "PolarMagic");
        SlotsAndRewardMgr mgr = Object.FindObjectOfType<SlotsAndRewardMgr>();
        DragonsBar_pre bar = Object.FindObjectOfType<DragonsBar_pre>();
        MoveBar_pre top = Object.FindObjectOfType<MoveBar_pre>();
        // SlotsAndRewardMgr puts the bars under DiamondPlane; the top bar moves the reel area down and shrinks it.
        Assert.Same(mgr.DiamondPlane.transform, bar.transform.parent);
        Assert.Same(mgr.DiamondPlane.transform, top.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), mgr.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), mgr.RewardFatherTf.localScale);
        // TopCollect "4_2_0" fills the slider to 2 / 4 = 0.5.
        Assert.Equal(0.5f, top.MoveSlider.sliderValue);
        // Eight sprites show at half fill.
        Assert.Equal(8, top.SpriteCollects.Count(s => s.activeSelf));
        Assert.Equal(new[] { "2", "0", "0", "0" }, new[] { bar.Dragons1Go.text, bar.Dragons2Go.text, bar.Dragons3Go.text, bar.Dragons4Go.text });
        Assert.Equal(new[] { "5", "5", "5", "5" }, new[] { bar.Dragons1All.text, bar.Dragons2All.text, bar.Dragons3All.text, bar.Dragons4All.text });
        Assert.False(bar.Dragons1Around.activeSelf);

        // Three 8s on the first reel (four cells a reel) are the first counter's pickups, the two 7s the top
        // bar's; no line wins.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,8,8,1,2,3,4,5,6,7,1,2,3,4,5,6,7,1,2,3";
        // The spin adds three pickups to the first counter, 2 + 3 = 5, and two to the top bar, 2 +
        // 2 = 4 of 4.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // A full slider means every collect sprite shows.
        Assert.True(TestGame.WaitFor(() => top.MoveSlider.sliderValue == 1, 15));
        Assert.Equal(top.SpriteCollects.Length, top.SpriteCollects.Count(s => s.activeSelf));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DragonsMain_pre>() != null, 5));
        Assert.True(TestGame.WaitFor(() => bar.Dragons1Go.text == "5", 10));
        // Only the first counter reached its target, so only its ring shows.
        Assert.Equal(new[] { true, false, false, false }, new[] { bar.Dragons1Around, bar.Dragons2Around, bar.Dragons3Around, bar.Dragons4Around }.Select(a => a.activeSelf));
        Assert.Equal(new[] { "0", "0", "0" }, new[] { bar.Dragons2Go.text, bar.Dragons3Go.text, bar.Dragons4Go.text });
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DragonsMain_pre>() == null && SpinTests.Idle(console), 10));
        // The server keeps the count as 5 in the first entry and 4 in the top collect.
        Assert.Equal("8_0_5_5,9_0_0_5,10_1_0_5,20_1_0_5", TestGame.Server.Player.FindMachine(104).Dragons);
        Assert.Equal("4_4_0", TestGame.Server.Player.FindMachine(104).TopCollect);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void WhenTwoDragonCountersMoveInOneSpinTheBarSettlesAllFourFromTheSpinsCounters()
    {
        // The first counter starts at 0 and the third at 4, with target 5 for both.
        GameConsole_pre console = SpinTests.InGame(p => { p.Level = 5; p.Quests.Clear(); p.FindMachine(104).Dragons = "8_0_0_5,9_0_0_5,10_1_4_5,20_1_0_5"; }, "PolarMagic");
        DragonsBar_pre bar = Object.FindObjectOfType<DragonsBar_pre>();
        // An 8 on the first reel and a 10 on the last: two counters move, so DragonsMain_pre sends "999".
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,1,2,3,4,5,6,1,2,3,4,5,6,1,2,3,10,4,5,6";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => bar.Dragons3Go.text == "5", 15));
        // One 8 takes the first counter to 1, short of 5. One 10 takes the third to 4 + 1 = 5. The
        // untouched counters stay at 0.
        Assert.Equal(new[] { "1", "0", "5", "0" }, new[] { bar.Dragons1Go.text, bar.Dragons2Go.text, bar.Dragons3Go.text, bar.Dragons4Go.text });
        // Only the third counter reaches its target, so only its ring shows.
        Assert.Equal(new[] { false, false, true, false }, new[] { bar.Dragons1Around, bar.Dragons2Around, bar.Dragons3Around, bar.Dragons4Around }.Select(a => a.activeSelf));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

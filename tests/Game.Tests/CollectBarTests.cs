using System.Linq;
using UnityEngine;
using Xunit;

public class CollectBarTests
{
    [Fact]
    public void PolarMagicsDragonsBarShowsItsCountersAndASpinsPickupsMoveTheCounterAndLightItsRing()
    {
        GameConsole_pre console = SpinTests.InGame(p => { p.Level = 5; p.Quests.Clear(); p.FindMachine(104).Dragons = "8_0_2_5,9_0_0_5,10_1_0_5,20_1_0_5"; }, "PolarMagic");
        SlotsAndRewardMgr mgr = Object.FindObjectOfType<SlotsAndRewardMgr>();
        DragonsBar_pre bar = Object.FindObjectOfType<DragonsBar_pre>();
        // SlotsAndRewardMgr puts the bar under DiamondPlane and, for this bar, leaves the reel area where it is.
        Assert.Same(mgr.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(Vector3.zero, mgr.RewardFatherTf.localPosition);
        Assert.Equal(new[] { "2", "0", "0", "0" }, new[] { bar.Dragons1Go.text, bar.Dragons2Go.text, bar.Dragons3Go.text, bar.Dragons4Go.text });
        Assert.Equal(new[] { "5", "5", "5", "5" }, new[] { bar.Dragons1All.text, bar.Dragons2All.text, bar.Dragons3All.text, bar.Dragons4All.text });
        Assert.False(bar.Dragons1Around.activeSelf);

        // Three 8s on the first reel (four cells a reel) are the first counter's pickups; no line wins.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "8,8,8,1,2,3,4,5,6,7,1,2,3,4,5,6,7,1,2,3";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DragonsMain_pre>() != null, 15));
        Assert.True(TestGame.WaitFor(() => bar.Dragons1Go.text == "5", 10));
        Assert.Equal(new[] { true, false, false, false }, new[] { bar.Dragons1Around, bar.Dragons2Around, bar.Dragons3Around, bar.Dragons4Around }.Select(a => a.activeSelf));
        Assert.Equal(new[] { "0", "0", "0" }, new[] { bar.Dragons2Go.text, bar.Dragons3Go.text, bar.Dragons4Go.text });
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DragonsMain_pre>() == null && SpinTests.Idle(console), 10));
        Assert.Equal("8_0_5_5,9_0_0_5,10_1_0_5,20_1_0_5", TestGame.Server.Player.FindMachine(104).Dragons);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class RangingBuffaloTests
{
    [Fact]
    public void BisonPlainsBuffaloShowsTheIconsAFreeSpinChangesThenRunsAndGoes()
    {
        // One free spin, in which the buffalo (icon 8) changes the icons 1 and 2.
        GameConsole_pre console = SpinTests.InGame(p => { p.NextFreeSpins = 1; p.NextRagingBuffalo = "1,2"; p.Quests.Clear(); }, "BisonPlains");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        RangingBuffaloPlay_pre buffalo = Object.FindObjectOfType<RangingBuffaloPlay_pre>();
        Assert.NotNull(buffalo);
        Assert.Same(overlays.DiamondPlane.transform, buffalo.transform.parent);
        Assert.Equal(Vector3.zero, overlays.RewardFatherTf.localPosition);
        Assert.Equal(Vector3.one, overlays.RewardFatherTf.localScale);
        Assert.False(buffalo.BuffaloMain.activeSelf);

        // A paid spin shows the buffalo's frame and starts the free spin.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(buffalo.BuffaloKuang.activeSelf);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinStart_pre>() != null, 15));
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        Host.Command("click FreeSpinStart_pre.OnClickStart", System.IO.TextWriter.Null);

        // The free spin: the frame goes, the changed icons show, the reels stop on the buffalo's icon in their cells.
        Assert.True(TestGame.WaitFor(() => buffalo.BuffaloMain.activeSelf, 10));
        Assert.False(buffalo.BuffaloKuang.activeSelf);
        Assert.Equal(new[] { "1", "2" }, buffalo.IconArr.Where(i => i.gameObject.activeSelf).Select(i => i.spriteName));
        Assert.Equal("8,8,3,4,5,6,7,8,8,8,3,4,5,6,7", string.Join(",", Enumerable.Range(0, 15).Select(slots.F_GetIconByIndex)));
        // Two seconds on, the buffalo runs; two more and all of it goes.
        Host.Wait(2.2f);
        Assert.Equal(1, buffalo.BuffaloFather.transform.childCount);
        Host.Wait(2);
        Assert.False(buffalo.BuffaloMain.activeSelf);
        Assert.DoesNotContain(buffalo.IconArr, i => i.gameObject.activeSelf);
        Assert.Equal(0, buffalo.BuffaloFather.transform.childCount);
        Assert.Null(slots.V_NowMission.RagingBuffaloDataFreeSpin);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "111");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

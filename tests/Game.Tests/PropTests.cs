/*
 * Tests props granted by a spin reply: the AddProp pop-up's effect and "+n" label, the counts kept
 * in LevelDB and on the server, and the tip pop-up's "don't show again" setting. SpinGranting
 * switches the platform type so that the end of a spin opens AddProp, queues the prop on the
 * server and fixes the reels to NoWin. Each test sets the platform type back once its props are
 * counted.
 */
using UnityEngine;
using Xunit;

public class PropTests
{
    /// <summary>
    /// Fixed reel values passed through AdminTestValue so that a granting spin pays nothing.
    /// </summary>
    const string NoWin = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";

    /// <summary>A paid spin whose reply grants the prop given ("id_count"), in the Amazon build, whose spin end opens AddProp.</summary>
    static AddProp_pre SpinGranting(GameConsole_pre console, string prop)
    {
        // The platform type stays changed after this returns; callers set it back.
        ControlMgr.Instance.PlatformType = EM_PlatformType.Amazon;
        // The prop string is "id_count", so "1001_3" adds three of prop 1001.
        TestGame.Server.Player.NextAddProp = prop;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = NoWin;
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // Allows up to fifteen seconds for the spin to end and the pop-up to open.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<AddProp_pre>() != null, 15));
        return Object.FindObjectOfType<AddProp_pre>();
    }

    [Fact]
    public void AGrantedWildPropShowsItsValueAndIsAddedToThePropsHeldSinceLogin()
    {
        // The player holds two of prop 1001 at login and none of 1002.
        GameConsole_pre console = SpinTests.InGame(p => p.Props[1001] = 2);
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        Assert.Equal(2, lv.F_GetmPropNum(1001));
        Assert.Equal(0, lv.F_GetmPropNum(1002));

        AddProp_pre add = SpinGranting(console, "1001_3");
        Assert.True(add.WildEff.activeSelf);
        Assert.False(add.DoubleEff.activeSelf);
        // The "+3" label appears a moment after the pop-up, so the test waits for it.
        Assert.True(TestGame.WaitFor(() => add.WildAddLab.gameObject.activeSelf, 4));
        Assert.Equal("+3", add.WildAddLab.text);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<AddProp_pre>() == null && SpinTests.Idle(console), 5));
        // 2 held plus 3 granted makes 5, on both the client and the server.
        Assert.Equal(5, lv.F_GetmPropNum(1001));
        Assert.Equal(5, TestGame.Server.Player.Props[1001]);
        ControlMgr.Instance.PlatformType = EM_PlatformType.Google;
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void DoublePropsCountEachGrantAndTheTipStaysHiddenOnlyWhileDontShowAgainIsTicked()
    {
        GameConsole_pre console = SpinTests.InGame();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        SettingDB setting = ControlMgr.Instance.m_DBMgr.m_SettingDB;
        // Each spin grants one 1002, so after spin i the count is i, and 1001 stays at 0.
        for (int i = 1; i <= 2; i++)
        {
            AddProp_pre add = SpinGranting(console, "1002_1");
            Assert.True(add.DoubleEff.activeSelf);
            Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<AddProp_pre>() == null && SpinTests.Idle(console), 9));
            Assert.Equal(i, lv.F_GetmPropNum(1002));
        }
        Assert.Equal(0, lv.F_GetmPropNum(1001));
        ControlMgr.Instance.PlatformType = EM_PlatformType.Google;

        // The double prop's tip: closed with "don't show again" unticked it is asked to show again; ticked, it is not.
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PropTips, "1");
        PropTips_pre tips = Object.FindObjectOfType<PropTips_pre>();
        Assert.True(tips.DoubleObj.activeSelf);
        Assert.False(tips.WildObj.activeSelf);
        // After Show is clicked once and the tip closed, V_DoubleTips stays 0 and the next open
        // has DoubleYes enabled. Closing that second tip sets V_DoubleTips to 1, while V_WildTips
        // stays 0.
        Host.Command("click PropTips_pre.OnClickShow", System.IO.TextWriter.Null);
        Host.Command("click PropTips_pre.OnClickClose", System.IO.TextWriter.Null);
        Host.Wait(0.2f);
        Assert.Null(Object.FindObjectOfType<PropTips_pre>());
        Assert.Equal(0, setting.V_DoubleTips);
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PropTips, "1");
        Assert.True(Object.FindObjectOfType<PropTips_pre>().DoubleYes.enabled);
        Host.Command("click PropTips_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.Equal(1, setting.V_DoubleTips);
        Assert.Equal(0, setting.V_WildTips);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * On BannerBay, V_BgTitle "1" puts BgTitleObj under DiamondPlane at (0, 50, −18). The reel area is
 * moved to −36 and scaled to 0.9. Starting free spins hides the title and restores the reels to
 * zero offset and full scale. Closing the free-spin summary puts the title and the fitted reels
 * back. The title only changes when the start button and the summary's close act, not when the
 * popups appear.
 */
using UnityEngine;
using Xunit;

public class BgTitleTests
{
    [Fact]
    public void BannerBaysTitleSitsAboveTheFittedReelsAndGivesWayToFreeSpins()
    {
        // The next paid spin starts one free spin.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextFreeSpins = 1; }, "BannerBay");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        Assert.Equal("1", slots.V_BgTitle);
        // Find returns null when the title was not created, so the NotNull check guards the
        // asserts after it.
        Transform title = overlays.DiamondPlane.transform.Find("BgTitleObj");
        Assert.NotNull(title);
        Assert.Equal(new Vector3(0, 50, -18), title.localPosition);
        Assert.Equal(Vector3.one, title.localScale);
        Assert.True(title.gameObject.activeSelf);
        // The reels are fitted under it.
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);

        // The free spins start (EndFreeSpin "0"): the title hides and the reels take their full size.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinStart_pre>() != null, 15));
        // The title stays visible while FreeSpinStart_pre is merely showing.
        Assert.True(title.gameObject.activeSelf);
        Host.Command("click FreeSpinStart_pre.OnClickStart", System.IO.TextWriter.Null);
        Assert.False(title.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, overlays.RewardFatherTf.localPosition);
        Assert.Equal(Vector3.one, overlays.RewardFatherTf.localScale);

        // They end (EndFreeSpin "1" as their summary closes): the title shows again over the fitted reels.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() != null, 20));
        // While the summary is still open, the title stays hidden.
        Assert.False(title.gameObject.activeSelf);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() == null && SpinTests.Idle(console), 10));
        Assert.True(title.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        // At least one spin request must carry sid "149".
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "149");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

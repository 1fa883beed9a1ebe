/*
 * Drives the profile pop-up and the high-roller notice through the game's click commands and fake
 * mouse input. Each test starts in the lobby or in a game with a player set up on the server, then
 * opens the view through the alert manager. It checks labels, sprites and sliders against values
 * worked out from that player's VIP points and medals. The avatar picker is paged with clicks and
 * with Swipe, which holds a mouse button down across frames. The icon chosen must be saved locally
 * and posted to the server.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The profile pop-up (VipShowInfo_pre): tabs, VIP progress, badges, the avatar picker; and the high-roller notice.</summary>
public class ProfileTests
{
    /// <summary>
    /// Opens the pop-up, waits up to five seconds for it to exist and a tenth of a second more for
    /// its contents, then returns it.
    /// </summary>
    static VipShowInfo_pre OpenProfile()
    {
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<VipShowInfo_pre>() != null, 5));
        Host.Wait(0.1f);
        return Object.FindObjectOfType<VipShowInfo_pre>();
    }

    /// <summary>
    /// Closes through the view's own handler and waits until the object is gone, so the next
    /// OpenProfile finds a fresh instance.
    /// </summary>
    static void CloseProfile()
    {
        Host.Command("click VipShowInfo_pre.F_ClosedAlert", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<VipShowInfo_pre>() == null, 2));
    }

    /// <summary>A finger pressed, moved dx and held long enough for the picker to read it.</summary>
    static void Swipe(float dx)
    {
        // The finally clears both button sets even if a frame throws, so a failed swipe never
        // leaves the button held for later tests.
        try
        {
            Input.mousePosition = new Vector3(600, 300, 0);
            // ButtonsDown is set for one frame to mark the press; ButtonsHeld stays set while the
            // pointer sits dx to the side for eight frames.
            Input.ButtonsDown.Add(0);
            Input.ButtonsHeld.Add(0);
            TestGame.Frames(1);
            Input.ButtonsDown.Clear();
            Input.mousePosition = new Vector3(600 + dx, 300, 0);
            TestGame.Frames(8);
        }
        finally
        {
            Input.ButtonsDown.Clear();
            Input.ButtonsHeld.Clear();
        }
    }

    /// <summary>
    /// Gives the names of the textures on the picker's icons, with null for an icon that has none;
    /// each texture is named by its icon's number.
    /// </summary>
    static string[] Icons(VipShowInfo_pre p) { return p.IconArr.Select(t => t.material.mainTexture == null ? null : t.material.mainTexture.name).ToArray(); }

    [Fact]
    public void TheProfileShowsItsTabsVipProgressBadgesAndTheAvatarPickerPagesAndSaves()
    {
        // The player has VIP level 1 with 300 points; medal 1 is at level 2 with 3 of 12 points.
        SettingMenuTests.InLobby(p => { p.VipLevel = 1; p.VipPoints = 300; p.Medals[1].Level = 2; p.Medals[1].Point = 3; p.Medals[1].NextPoint = 12; });
        VipShowInfo_pre prof = OpenProfile();
        Assert.True(prof.PersonalObj.activeSelf);
        Assert.True(prof.HidePersonal.enabled);
        // Card names run one above VipLevel: level 1 shows VIP_2 now and VIP_3 next.
        Assert.Equal("VIP_2", prof.NowVipCard.spriteName);
        Assert.Equal("VIP_3", prof.NextVipCard.spriteName);
        Assert.Equal("300", prof.NowVipExp.text);
        // From the second test, this level spans 100 to 500 points. So 300 points leaves 200 to
        // go, and the slider reads (300-100)/400 = 0.5.
        Assert.Equal("200", prof.NextVipExp.text);
        Assert.Equal(0.5f, prof.VipExpSlider.sliderValue, 3);
        Assert.True(prof.VipInfoLabelEffFather.transform.Find("VIP1").gameObject.activeSelf);
        Assert.Equal("10%", prof.VipInfoLabelFather.transform.Find("Label1_1").GetComponent<UILabel>().text);
        Assert.Equal("vipEa1", prof.VipInfoLabelFather.transform.Find("Label1_7").GetComponent<UISprite>().spriteName);

        // Each tab handler makes its own panel object active and hides the one shown before.
        Host.Command("click VipShowInfo_pre.OnClickBadges", TextWriter.Null);
        Assert.True(prof.VipObj.activeSelf);
        Assert.False(prof.PersonalObj.activeSelf);
        Transform tour = prof.BadgeBody[1].transform;
        Assert.Equal("Win Tournaments", tour.Find("Name").GetComponent<UILabel>().text);
        Assert.Equal("Lv 2", tour.Find("Lv").GetComponent<UILabel>().text);
        Assert.Equal("(3/12)", tour.Find("Label").GetComponent<UILabel>().text);
        // The medal bar is Point/NextPoint: 3/12 = 0.25.
        Assert.Equal(0.25f, tour.Find("ExpBar").GetComponent<UISlider>().sliderValue, 3);
        Host.Command("click VipShowInfo_pre.OnClickFaq", TextWriter.Null);
        Assert.True(prof.Faq.activeSelf);
        Assert.False(prof.VipObj.activeSelf);
        Host.Command("click VipShowInfo_pre.OnClickProfile", TextWriter.Null);
        Assert.True(prof.PersonalObj.activeSelf);

        // The picker: ten icons a page, swipes turn pages both ways, and twice the same way too.
        Host.Command("click VipShowInfo_pre.OnClickChangeIcon", TextWriter.Null);
        Assert.True(prof.ChangeIconObj.activeSelf);
        // Page one holds icons 0 to 9 and page two holds 10 to 19.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i.ToString()), Icons(prof));
        Assert.Equal("1/2", prof.PageNum.text);
        // A swipe of +60 turns forward, from 1/2 to 2/2.
        Swipe(60);
        Assert.Equal("2/2", prof.PageNum.text);
        Assert.Equal(Enumerable.Range(10, 10).Select(i => i.ToString()), Icons(prof));
        // Up returns to page 1, so the next +60 swipe turns forward again instead of stopping at
        // the end.
        Host.Command("click VipShowInfo_pre.OnClickUpIcon", TextWriter.Null);
        Swipe(60);
        Assert.Equal("2/2", prof.PageNum.text);
        Swipe(-60);
        Assert.Equal("1/2", prof.PageNum.text);
        // Next moves back to page 2, so the fourth icon picked below is number 13 (page two starts
        // at 10, plus index 3).
        Host.Command("click VipShowInfo_pre.OnClickNextIcon", TextWriter.Null);

        Host.Command("click VipShowInfo_pre.OnClickIcon3", TextWriter.Null);
        Host.Command("click VipShowInfo_pre.OnClickChangeIconClose", TextWriter.Null);
        Assert.False(prof.ChangeIconObj.activeSelf);
        // The choice is set on the head icon, stored in PlayerPrefs and posted exactly once as
        // updateAvatar, which changes the server's avatar.
        Assert.Equal("13", prof.HeadIcon.material.mainTexture.name);
        Assert.Equal("13", PlayerPrefs.GetString("PlayIconNum"));
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Player.Avatar == "13", 5));
        Assert.Single(TestGame.Server.Requests, r => r.Action == "updateAvatar" && r.Get("avatar") == "13");
        // Closing the picker sets it back to page 1.
        Assert.Equal("1/2", prof.PageNum.text);
        CloseProfile();
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void VipProgressIsEmptyAtALevelsStartAndAlmostFullAtItsEndAndPagesStopAtTheirBounds()
    {
        SettingMenuTests.InLobby(p => { p.VipLevel = 1; p.VipPoints = 100; });
        VipShowInfo_pre prof = OpenProfile();
        // At exactly the level start of 100 points the slider is 0, with the whole 400 left.
        Assert.Equal(0f, prof.VipExpSlider.sliderValue);
        Assert.Equal("400", prof.NextVipExp.text);
        // Paging stops at the first and the last page.
        Host.Command("click VipShowInfo_pre.OnClickChangeIcon", TextWriter.Null);
        // Up on page 1 and a backward swipe both stay on page 1; two Nexts stop at page 2, whose
        // last icon is 19.
        Host.Command("click VipShowInfo_pre.OnClickUpIcon", TextWriter.Null);
        Assert.Equal("1/2", prof.PageNum.text);
        Swipe(-60);
        Assert.Equal("1/2", prof.PageNum.text);
        Host.Command("click VipShowInfo_pre.OnClickNextIcon", TextWriter.Null);
        Host.Command("click VipShowInfo_pre.OnClickNextIcon", TextWriter.Null);
        Assert.Equal("2/2", prof.PageNum.text);
        Assert.Equal("19", Icons(prof)[9]);
        CloseProfile();

        // Changing VipPoint directly and reopening shows that the pop-up reads the points each
        // time it opens: 499 gives (499-100)/400 with one point left.
        ControlMgr.Instance.m_DBMgr.m_VipDB.V_VipInfo.VipPoint = 499;
        prof = OpenProfile();
        Assert.Equal(399f / 400f, prof.VipExpSlider.sliderValue, 4);
        Assert.Equal("1", prof.NextVipExp.text);
        // A small start is shown at least a tenth full.
        CloseProfile();
        // 104 points gives (104-100)/400 = 0.01, which the slider shows as 0.1.
        ControlMgr.Instance.m_DBMgr.m_VipDB.V_VipInfo.VipPoint = 104;
        prof = OpenProfile();
        Assert.Equal(0.1f, prof.VipExpSlider.sliderValue, 4);
    }

    [Fact]
    public void TheHighRollerTickIsReadWhenTheNoticeCloses()
    {
        GameServer.Machine lotus = null;
        // LotusDreams is made a high-roller machine with a minimum bet of 1000, and the player
        // starts at level 3 with exactly that level's exp.
        GameConsole_pre console = SpinTests.InGame(p => { lotus = p.Machines.Find(m => m.Name == "LotusDreams"); lotus.HighRoller = true; lotus.MinBet = 1000; p.Level = 3; p.Exp = p.ExpAtLevel(3); }, settle: 0);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<HighRoller_pre>() != null, 10));
        // Read while the machine's reels settle behind it.
        Host.Wait(3);
        HighRoller_pre notice = Object.FindObjectOfType<HighRoller_pre>();
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        Assert.StartsWith("High Roller machine! The minimum bet here is ", notice.MyLab.text);
        // The tick's starting state is not fixed, so it is cleared first if set; the next click
        // always leaves it ticked.
        if (notice.WildYes.enabled) Host.Command("click HighRoller_pre.OnClickShow", TextWriter.Null);
        Host.Command("click HighRoller_pre.OnClickShow", TextWriter.Null);
        Assert.True(notice.WildYes.enabled);
        // HighRollerOnce stays false while the box is only ticked, and is set when the notice
        // closes.
        Assert.False(slots.HighRollerOnce);
        Host.Command("click HighRoller_pre.F_ClosedAlert", TextWriter.Null);
        Assert.True(slots.HighRollerOnce);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<HighRoller_pre>() == null, 2));
        // The machine's own bets ("bets" 1000 to 10,000) are played, not the last machine's or none, and the spin ends.
        Assert.Equal(20000, slots.V_PlayCost);
        Assert.Equal("20,000", console.TotalBet.text);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "spin" && r.Get("bet") == "1000"), 5));
        // Idle waits up to ten seconds for the spin to end.
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
    }
}

/*
 * Covers the Facebook features end to end against the server and the FB class: signing in and out
 * with the saved account keys, the invite pop-up, the like-us and share rewards, a bonus link, and
 * the friends' ranks in the gift panel. Each test starts the game and drives the pop-ups by
 * clicking through Host.Command, with the output discarded. It waits on scene, object or request
 * conditions with TestGame.WaitFor, and finally checks that no exception was recorded. Coins are
 * checked both on the client's LevelDB and on the server's player, so both sides must show the
 * same reward.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class FacebookTests
{
    static bool InLobby()
    {
        // The lobby is ready once the "Scence" scene is loaded and its machine tiles exist.
        return Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0;
    }

    /// <summary>Signs in from the FacebookLogin pop-up and waits for the login scene to have run again, into the lobby.</summary>
    static void SignIn()
    {
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FacebookLogin, string.Empty);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FacebookLogin_pre>() != null, 5));
        Host.Command("click FacebookLogin_pre.OnClickFacebook", TextWriter.Null);
        // A loading2 request with accType 1 is the login as the Facebook account.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "loading2" && r.Get("accType") == "1"), 10));
        Assert.True(TestGame.WaitFor(InLobby, 15));
        // The pop-up stays open over the lobby until closed.
        Assert.NotNull(Object.FindObjectOfType<FacebookLogin_pre>());
        Host.Command("click FacebookLogin_pre.OnClickClose", TextWriter.Null);
        // A short wait lets the pop-up close before the caller goes on.
        Host.Wait(0.1f);
    }

    [Fact]
    public void SigningInSwitchesTheAccountAndTheProfileGivesTheNameAndSigningOutReturnsToGuest()
    {
        string data = TestGame.Start();
        Assert.True(TestGame.WaitFor(InLobby, 15));
        DataBaseMgr db = ControlMgr.Instance.m_DBMgr;
        // A fresh start is a guest.
        Assert.False(db.m_LvDB.V_IsFbLogin);
        SignIn();

        // The login ran again as the Facebook account, which the profile then names and pictures.
        GameServer.ReceivedRequest login = TestGame.Server.Requests.First(r => r.Action == "loading2" && r.Get("accType") == "1");
        Assert.Equal(FB.LocalUserId, login.Get("aid"));
        Assert.True(db.m_LvDB.V_IsFbLogin);
        Assert.Equal(FB.LocalUserId, db.m_LvDB.V_FBAccount);
        // A second loading2 request, keyed by the profile name, follows the sign-in.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "loading2" && r.Get("acc") == "Local"), 10));
        Assert.Equal("Local", db.m_LvDB.V_UserNickName);
        Assert.Equal("Local", db.m_SettingDB.V_FBNickName);
        GameServer.ReceivedRequest profile = TestGame.Server.Requests.Last(r => r.Action == "loading2" && r.Get("acc") == "Local");
        Assert.Contains("FacebookPictures", profile.Get("icon"));

        // Settings show the account; its button signs out, and the login dialog it opens again is closed.
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SettingGame, string.Empty);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<SettingGame_pre>() != null, 5));
        Host.Wait(0.1f);
        SettingGame_pre settings = Object.FindObjectOfType<SettingGame_pre>();
        Assert.Equal("Local", settings.AccountStr.text);
        // CancelLogin makes the reopened login fail. The finally block resets it so that later
        // tests sign in normally.
        FB.CancelLogin = true;
        try
        {
            Host.Command("click SettingGame_pre.OnClickFB", TextWriter.Null);
            Host.Wait(0.5f);
        }
        finally { FB.CancelLogin = false; }
        Assert.False(FB.IsLoggedIn);
        // Signing out stores the guest state and "0" for both the account id and the name.
        Assert.Equal(EM_AccoutStyle.Guest, db.m_SettingDB.V_FBState);
        Assert.Equal("0", db.m_SettingDB.V_UsedFBId);
        Assert.Equal("0", db.m_SettingDB.V_FBNickName);

        // The next start logs in as a guest.
        PlayerPrefs.Save();
        TestGame.Server.ClearRequests();
        Host.Start(data, TestGame.Server.Url);
        Assert.True(TestGame.WaitFor(InLobby, 15));
        GameServer.ReceivedRequest guest = TestGame.Server.Requests.First(r => r.Action == "loading2");
        // The restart's first login sends accType 0 and aid 0, the guest values.
        Assert.Equal("0", guest.Get("accType"));
        Assert.Equal("0", guest.Get("aid"));
        Assert.False(ControlMgr.Instance.m_DBMgr.m_LvDB.V_IsFbLogin);
        // If the check fails, its message lists every recorded exception.
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheSignInIsSavedUnderTheServersKeysAndTheNextStartLogsInWithIt()
    {
        string data = TestGame.Start();
        Assert.True(TestGame.WaitFor(InLobby, 15));
        SignIn();
        // The sign-in is stored under keys ending in _1 for the current server, while the _2 keys
        // stay empty.
        Assert.Equal((int)EM_AccoutStyle.FaceBook, PlayerPrefs.GetInt("IsFBLogin_1", 0));
        Assert.Equal(FB.LocalUserId, PlayerPrefs.GetString("FBUserId_1", "0"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsFBLogin_2", 0));

        // A redirected (new) server keeps its own pair of keys.
        SettingDB setting = ControlMgr.Instance.m_DBMgr.m_SettingDB;
        // With IfNewServer set to 1, the same settings read and write the _2 keys, where nobody
        // has signed in yet.
        ControlMgr.Instance.m_PhoneHelper.IfNewServer = 1;
        Assert.Equal(EM_AccoutStyle.Guest, setting.V_FBState);
        setting.F_FBUserLogin(true, "42");
        Assert.Equal((int)EM_AccoutStyle.FaceBook, PlayerPrefs.GetInt("IsFBLogin_2", 0));
        Assert.Equal("42", PlayerPrefs.GetString("FBUserId_2", "0"));
        setting.F_FBUserLogin(false, "0");
        // Signing out there sets IsFBLogin_2 back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("IsFBLogin_2", 1));
        ControlMgr.Instance.m_PhoneHelper.IfNewServer = 0;
        // Back on the first server, the _1 keys still hold the Facebook id.
        Assert.Equal(FB.LocalUserId, setting.V_UsedFBId);
        PlayerPrefs.Save();

        // The next start (same data) logs in as the Facebook account at once.
        TestGame.Server.ClearRequests();
        Host.Start(data, TestGame.Server.Url);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "loading2"), 10));
        GameServer.ReceivedRequest login = TestGame.Server.Requests.First(r => r.Action == "loading2");
        // The very first loading2 of the restart already carries accType 1 and the saved id.
        Assert.Equal("1", login.Get("accType"));
        Assert.Equal(FB.LocalUserId, login.Get("aid"));
        Assert.True(TestGame.WaitFor(() => ControlMgr.Instance.m_DBMgr.m_LvDB.V_IsFbLogin, 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

public class FacebookFriendsTests
{
    [Fact]
    public void InvitingSendsTheAppRequestToTheTickedFriendsAndLikeAndSharePostTheirActions()
    {
        // A like-us activity (type 2), opened from the win-double indicator by its effect 13.
        TestGame.Start(p => p.Activities.Add(new GameServer.Activity { Eid = 9, Type = 2, EventValues = "13_1", Seconds = 3600 }));
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
        // Signing in with a null callback starts the login and brings the lobby back as the
        // Facebook account.
        ControlMgr.Instance.m_FbHelper.FB_CallFBLogin(null);
        Assert.True(TestGame.WaitFor(() => ControlMgr.Instance.m_DBMgr.m_LvDB.V_IsFbLogin && Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;

        // The lobby banner's invite panel (a type 11 propaganda, the fourth) opens the invite pop-up:
        // it lists the profile's friends, with their pictures, all ticked.
        UISprite[] dots = Object.FindObjectOfType<ActivityWindow_pre>().PointFt.GetComponentsInChildren<UISprite>();
        // Runs frames until the fourth dot is lit, at most 2000 of them, so a banner that never
        // gets there cannot hang the test.
        for (int i = 0; i < 2000 && dots[3].spriteName != "dianOn"; i++) TestGame.Frames(1);
        Host.Command("click ActivityWindow_pre.OnClick", TextWriter.Null);
        // Waits until all three rows have their pictures, whose sprite names are the friends' ids.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<InviteInfo_pre>().Count(r => r.InviteIcon.spriteName != "" && r.InviteIcon.spriteName != null) == 3, 5));
        InviteSystem_pre invite = Object.FindObjectOfType<InviteSystem_pre>();
        InviteInfo_pre[] rows = Object.FindObjectsOfType<InviteInfo_pre>();
        Assert.Equal(new[] { "Ann Lee", "Bob Stone", "Cal Reyes" }, rows.Select(r => r.InviteName.text).OrderBy(n => n));
        Assert.Equal(new[] { "10000000000002", "10000000000003", "10000000000004" }, rows.Select(r => r.InviteIcon.spriteName).OrderBy(n => n));
        Assert.Equal("3", invite.InviteNumLab.text);
        InviteInfo_pre bob = rows.Single(r => r.InviteName.text == "Bob Stone");
        bob.OnClickYes();
        Assert.Equal("2", invite.InviteNumLab.text);
        Assert.True(bob.BtnAdd.activeSelf);
        // After these clicks the invite below goes to two ids, not three.
        bob.OnClickAdd();
        bob.OnClickYes();

        Host.Command("click InviteSystem_pre.OnClickInvite", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "getInviteFriend"), 5));
        // The chosen ids go, comma-joined, to the FB AppRequest as its second argument, to the
        // server's getInviteFriend invite value and into the player's invited list.
        Assert.Equal("10000000000002,10000000000004", FB.Calls.Last(c => c.Method == "AppRequest").Args[1]);
        Assert.Equal("10000000000002,10000000000004", TestGame.Server.Requests.Single(r => r.Action == "getInviteFriend").Get("invite"));
        Assert.Equal(new[] { "10000000000002", "10000000000004" }, TestGame.Server.Player.InvitedFriends);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<InviteSystem_pre>() == null, 2));

        // The like-us box: its button opens the game's page, and as it closes, a like of that page found in
        // the profile's likes is paid once by the server. Its first opening fetches its pictures and closes.
        Host.Command("click WinDouble_pre.OnClick", TextWriter.Null);
        // The first opening is done once the box has closed and two picture requests under
        // /active/9_ have been made.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ActiveInfoBox_pre>() == null
            && TestGame.Server.Requests.Count(r => r.Path != null && r.Path.StartsWith("/active/9_")) == 2, 5));
        Host.Wait(0.5f);
        long coins = TestGame.Server.Player.Coins;
        // The profile now likes the game's page. The finally block empties the likes for later
        // tests.
        FB.LikedPages.Add(ControlMgr.Instance.m_PhoneHelper.m_GameName);
        try
        {
            Host.Command("click WinDouble_pre.OnClick", TextWriter.Null);
            Assert.NotNull(Object.FindObjectOfType<ActiveInfoBox_pre>());
            Host.Command("click ActiveInfoBox_pre.OnClickGoto", TextWriter.Null);
            // The goto button opens the server's /fans page.
            Assert.Equal("http://" + TestGame.Server.Host + "/fans", Application.LastOpenedURL);
            Host.Wait(0.2f);
            Assert.NotNull(Object.FindObjectOfType<ActiveInfoBox_pre>());
            Host.Command("click ActiveInfoBox_pre.F_ClosedAlert", TextWriter.Null);
            // Closing the box sends the like check and ends in a GameSysErr_pre pop-up.
            Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GameSysErr_pre>() != null, 5));
        }
        finally { FB.LikedPages.Clear(); }
        Assert.Equal("1", TestGame.Server.Requests.Single(r => r.Action == "getPlayerFBLike").Get("like"));
        // The server pays 5000 once for the like, and the client's coins catch up to the same
        // total.
        Assert.Equal(coins + 5000, TestGame.Server.Player.Coins);
        Assert.True(TestGame.WaitFor(() => lv.V_GetNowPoint == coins + 5000, 5), lv.V_GetNowPoint.ToString());

        // A share with its bonus posts getFBShare once the feed dialog is done; the server pays the share a level-up
        // reply offered once, a further one nothing.
        coins = TestGame.Server.Player.Coins;
        // SharesOffered = 1 lets the first of the two feeds below earn the 10000, while the second
        // earns nothing.
        TestGame.Server.Player.SharesOffered = 1;
        for (int i = 1; i <= 2; i++)
        {
            ControlMgr.Instance.m_FbHelper.F_SendFeed(EM_ShareStyle.LevelUp, false, true);
            // Each pass waits for its own getFBShare, that is, for the count to reach i.
            Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "getFBShare") == i, 5));
        }
        Assert.Equal(2, TestGame.Server.Player.FbShares);
        Assert.Equal(coins + 10000, TestGame.Server.Player.Coins);
        // The feed's second argument is an http link.
        Assert.StartsWith("http://" , FB.Calls.Last(c => c.Method == "FeedShare").Args[1].ToString());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

public class FacebookBonusTests
{
    [Fact]
    public void TheBonusLinkOpensTheBonusWhichLoadsThenCollectsOnceAndCloses()
    {
        // Starts from SpinTests.InGame and reads the client's coins before the link arrives.
        GameConsole_pre console = SpinTests.InGame();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        long coins = lv.V_GetNowPoint;
        // The phone hands the opened link's bonus id to the object "DataMgr", as UnitySendMessage does.
        GameObject.Find("DataMgr").SendMessage("FacebookBonus_CallBack", "fb1");
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FaceBookBonus_pre>() != null, 2));
        FaceBookBonus_pre bonus = Object.FindObjectOfType<FaceBookBonus_pre>();
        // The pop-up first shows its loading part, then switches to the bonus once the server's fb
        // reply for bid fb1 is in.
        Assert.True(bonus.LoadingObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => bonus.BonusObj.activeSelf, 5));
        Assert.False(bonus.LoadingObj.activeSelf);
        Assert.Equal("fb1", TestGame.Server.Requests.Single(r => r.Action == "fb").Get("bid"));
        Assert.Equal("$20,000", bonus.FBBCoins.text);
        Assert.Equal("Facebook Bonus", bonus.FBBTitle.text);

        Host.Command("click FaceBookBonus_pre.OnClickCollect", TextWriter.Null);
        // Collect adds the 20000 on both the client and the server, hides the bonus and then
        // closes the pop-up.
        Assert.True(TestGame.WaitFor(() => lv.V_GetNowPoint == coins + 20000, 5));
        Assert.Equal(coins + 20000, TestGame.Server.Player.Coins);
        Assert.False(bonus.BonusObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FaceBookBonus_pre>() == null, 5));

        // The link again: the bonus is gone and shows as expired; nothing more is paid.
        GameObject.Find("DataMgr").SendMessage("FacebookBonus_CallBack", "fb1");
        // A second use of the same bid opens the pop-up with GiftExpired showing, and nothing is
        // paid.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FaceBookBonus_pre>() != null && Object.FindObjectOfType<FaceBookBonus_pre>().GiftExpired.activeSelf, 5));
        Assert.Equal(coins + 20000, TestGame.Server.Player.Coins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

public class FacebookFriendListTests
{
    [Fact]
    public void TheFriendsRanksComeFromTheServerAndTheRowsShowThemWithTheirPictures()
    {
        LobbyTests.InLobby();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        // Signed in, the gift panel asks for the ranks and shows a rank row and a game friend row for each ranked
        // friend, with the pictures fetched from the Graph API.
        lv.V_IsFbLogin = true;
        Host.Command("click ScenceView.OnClickGift", TextWriter.Null);
        // The panel is ready once two rank rows and two game friend rows have their pictures.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<FriendListBox_pre>().Count(r => r.HeadImg.spriteName != null && r.HeadImg.spriteName != "") == 2
            && Object.FindObjectsOfType<GameFriendInfo_pre>().Count(r => r.GiftsIcon.spriteName != null && r.GiftsIcon.spriteName != "") == 2, 5));
        Assert.Equal(2, lv.V_FBFriendSortNum);
        // The server's order decides the ranks: index 0 is friend 10000000000003, ahead of Ann's
        // 10000000000002.
        Assert.Equal("10000000000003", lv.F_GetFriendSortByIndex(0).FBID);
        // V_FBFriend maps each friend id to its display name.
        Assert.Equal("Ann", lv.V_FBFriend["10000000000002"]);
        FriendListBox_pre row = Object.FindObjectsOfType<FriendListBox_pre>().Single(r => r.NameStr.text == "Ann");
        Assert.Equal("10000000000002", row.HeadImg.spriteName);
        // The level number is wrapped in an NGUI colour tag.
        Assert.Equal("LV. [f4f627]12[-]", row.LevelStr.text);
        Assert.True(row.VipImg.enabled);
        Assert.False(Object.FindObjectsOfType<FriendListBox_pre>().Single(r => r.NameStr.text == "Bob").VipImg.enabled);
        GameFriendInfo_pre info = Object.FindObjectsOfType<GameFriendInfo_pre>().Single(r => r.GiftsName.text == "Bob");
        Assert.Equal("10000000000003", info.GiftsIcon.spriteName);
        Assert.Equal("5", info.GiftsLv.text);
        // Pictures come from Graph API calls of the form /<id>/picture, at a size of 64 by 64.
        Assert.Contains(FB.Calls, c => c.Method == "API" && (string)c.Args[0] == "/10000000000002/picture?g&width=64&height=64");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

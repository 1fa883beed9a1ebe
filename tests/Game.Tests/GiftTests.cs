/*
 * These tests cover the lobby's gift panel, the bag data behind it and the inbox. The collect tab
 * lists the server's gifts, and collecting one or all of them credits both the client and the
 * server. The send tab ticks friends up to the day's gift limit, sends to the ticked friends and
 * marks them sent. InLobby and OnSendTab bring the game to the lobby and to the filled send tab,
 * and every check then reads the panel's rows and the server's Player and request log. One test
 * feeds a gift-list reply straight to BagDB to check which attributes it reads and what it
 * defaults.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GiftTests
{
    /// <summary>
    /// The lobby counts as ready only when the "Scence" level is loaded and at least one machine
    /// tile exists, which shows that the lobby data has arrived.
    /// </summary>
    static void InLobby(System.Action<GameServer.Player> setup = null)
    {
        TestGame.Start(setup);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
    }

    static FriendInfo_pre[] GiftRows()
    {
        return Object.FindObjectsOfType<FriendInfo_pre>();
    }

    /// <summary>Signed in with Facebook (as FBHelper leaves it), in the gift panel's send tab with its friends shown.</summary>
    static GiftSystem_pre OnSendTab(System.Action<GameServer.Player> setup, int friends = 3)
    {
        InLobby(setup);
        // The login flag is set straight on LevelDB before the gift click, so no real sign-in
        // takes place.
        ControlMgr.Instance.m_DBMgr.m_LvDB.V_IsFbLogin = true;
        Host.Command("click ScenceView.OnClickGift", TextWriter.Null);
        // The friends' ranks arrive and the send list is asked for again (isSendGift twice), which rebuilds it.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "isSendGift") == 2, 10));
        // The short wait lets the rebuilt list replace the first one before the rows are counted.
        Host.Wait(0.3f);
        // The number of rows must equal friends, which is 3 by default, so a caller that adds
        // friends passes the new count.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<GiftsInfo_pre>().Length == friends, 5));
        Host.Command("click GiftSystem_pre.OnClickSendBG", TextWriter.Null);
        GiftSystem_pre gifts = Object.FindObjectOfType<GiftSystem_pre>();
        // OnClickSendBG switches to the send tab, and this confirms that the collect panel is
        // hidden.
        Assert.True(gifts.GiftPanel.activeSelf && !gifts.CollectPanel.activeSelf);
        return gifts;
    }

    static GiftsInfo_pre Friend(string name)
    {
        // Single throws if no row has the name or if two rows share it.
        return Object.FindObjectsOfType<GiftsInfo_pre>().Single(r => r.GiftsName.text == name);
    }

    [Fact]
    public void TheGiftPanelListsTheGiftsAndCollectingOneOrAllCreditsAndRemovesThem()
    {
        // The server starts with two gifts of its own, worth 1000 and 500, and the setup adds a
        // third one worth 250.
        InLobby(p => p.Gifts.Add(new GameServer.Gift { Id = 3, From = "Ben", Msg = "Ben sent you coins", Coins = 250 }));
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        long coins = lv.V_GetNowPoint;
        Host.Command("click ScenceView.OnClickGift", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => GiftRows().Length == 3, 5));
        GiftSystem_pre gifts = Object.FindObjectOfType<GiftSystem_pre>();
        // The panel opens on the collect tab.
        Assert.True(gifts.CollectPanel.activeSelf && !gifts.GiftPanel.activeSelf);
        Assert.Equal(new[] { "Slots", "Anna", "Ben" }, GiftRows().Select(r => r.SendName.text));
        // The amounts are shown as plain numbers, with no separators.
        Assert.Equal(new[] { "1000", "500", "250" }, GiftRows().Select(r => r.BonusNum.text));

        // "#1" picks the first row; OnClickButton collects only that row's 1000.
        Host.Command("click FriendInfo_pre#1.OnClickButton", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => GiftRows().Length == 2, 5));
        Assert.Equal(coins + 1000, lv.V_GetNowPoint);
        Assert.Equal(coins + 1000, TestGame.Server.Player.Coins);
        Assert.Equal(new[] { "Anna", "Ben" }, GiftRows().Select(r => r.SendName.text));

        // OnClickButton2 on any row collects all the rest: 500 + 250 makes 1750 in total.
        Host.Command("click FriendInfo_pre#1.OnClickButton2", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => GiftRows().Length == 0, 5));
        Assert.Equal(coins + 1750, lv.V_GetNowPoint);
        Assert.Equal(coins + 1750, TestGame.Server.Player.Coins);
        Assert.Empty(TestGame.Server.Player.Gifts);
        // The collects are logged in order as op "0" for a single gift and op "1" for all of them.
        Assert.Equal(new[] { "0", "1" }, TestGame.Server.Requests.Where(r => r.Action == "getCollectGift").Select(r => r.Get("op")));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void SelectAllTicksEveryFriendNotYetSentToAndSendingMarksThem()
    {
        // Ben has had today's gift: select-all passes over him to Cleo.
        GiftSystem_pre gifts = OnSendTab(p => p.Friends[1].Sent = true);
        Assert.Equal("You can send up to 10 free gifts a day. Sent today: 1", gifts.GiftStartMsg.text);
        // m_isSend holds the sent state as the string "true", not a bool.
        Assert.Equal("true", Friend("Ben").m_isSend);
        // A friend already sent to shows neither button, so it cannot be ticked.
        Assert.False(Friend("Ben").BtnYes.activeSelf || Friend("Ben").BtnAdd.activeSelf);

        // Friends not yet sent to come ticked, so the first select-all clears their ticks and the
        // second ticks them again.
        Host.Command("click GiftSystem_pre.OnClickGiftsSelectAll", TextWriter.Null);
        Assert.True(Friend("Anna").BtnAdd.activeSelf && Friend("Cleo").BtnAdd.activeSelf);
        Host.Command("click GiftSystem_pre.OnClickGiftsSelectAll", TextWriter.Null);
        Assert.True(Friend("Anna").BtnYes.activeSelf && Friend("Cleo").BtnYes.activeSelf);
        // m_nowSendNumGo counts the ticked friends: two, with the sent friend left out.
        Assert.Equal(2, gifts.m_nowSendNumGo);

        Host.Command("click GiftSystem_pre.OnClickGifts", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => gifts.EndSendFBPanel.activeSelf, 5));
        GameServer.ReceivedRequest send = TestGame.Server.Requests.Single(r => r.Action == "getSendGift");
        // Only the ticked friends' ids are sent, comma-joined in list order: the first and the
        // third friend.
        Assert.Equal("200001,200003", send.Get("friend"));
        Assert.Equal("1", send.Get("gid"));
        // After the send the server marks every friend as sent.
        Assert.True(TestGame.Server.Player.Friends.All(f => f.Sent));

        // Its OK opens the send tab again: every friend is marked sent.
        Host.Command("click GiftSystem_pre.OnClickGiftsOK", TextWriter.Null);
        // OK builds a new GiftSystem_pre, so the test waits for an instance other than the old one
        // and then reads that one.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<GiftsInfo_pre>().Length == 3 && Object.FindObjectOfType<GiftSystem_pre>() != gifts, 5));
        gifts = Object.FindObjectOfType<GiftSystem_pre>();
        Assert.True(gifts.GiftPanel.activeSelf);
        // The sent-today count has risen from 1 to 3.
        Assert.Equal("You can send up to 10 free gifts a day. Sent today: 3", gifts.GiftStartMsg.text);
        Assert.All(Object.FindObjectsOfType<GiftsInfo_pre>(), r => Assert.Equal("true", r.m_isSend));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheSendListHoldsNoMoreThanTheDaysGiftsLeftAndFollowsTicks()
    {
        // Three gifts a day, one sent to Anna: Ben and Cleo come ticked, Dan cannot be added until one is unticked.
        GiftSystem_pre gifts = OnSendTab(p =>
        {
            // A limit of 3 with one gift already sent leaves 2, and the added fourth friend makes
            // four rows.
            p.GiftSendsPerDay = 3;
            p.Friends[0].Sent = true;
            p.Friends.Add(new GameServer.Friend { Id = "200004", FBId = "10004", Name = "Dan" });
        }, 4);
        // m_nowSendNum holds the gifts left today and m_nowSendNumGo the ticks; both are 2, so the
        // fourth friend comes unticked.
        Assert.Equal(2, gifts.m_nowSendNum);
        Assert.Equal(2, gifts.m_nowSendNumGo);
        Assert.True(Friend("Dan").BtnAdd.activeSelf && !Friend("Dan").BtnYes.activeSelf);
        // Adding is refused while the ticks already equal the gifts left.
        Host.Command("click GiftsInfo_pre#4.OnClickAdd", TextWriter.Null);
        Assert.Equal(2, gifts.m_nowSendNumGo);

        // Unticking the second friend frees a slot, and the fourth friend can then be added.
        Host.Command("click GiftsInfo_pre#2.OnClickYes", TextWriter.Null);
        Assert.True(Friend("Ben").BtnAdd.activeSelf);
        Assert.Equal(1, gifts.m_nowSendNumGo);
        Host.Command("click GiftsInfo_pre#4.OnClickAdd", TextWriter.Null);
        Assert.True(Friend("Dan").BtnYes.activeSelf);
        Assert.Equal(2, gifts.m_nowSendNumGo);

        // A send the server refuses gives the send tab back, its list ticked as it came.
        TestGame.Server.SetNextReply("getSendGift", "<root><result suc=\"0\" /></root>");
        Host.Command("click GiftSystem_pre.OnClickGifts", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "getSendGift") && gifts.SendFBPanel.activeSelf, 5));
        Host.Wait(1);
        // After the refusal the end panel never appears.
        Assert.False(gifts.EndSendFBPanel.activeSelf);
        // The send tab comes back with the ticks as they first came, so the earlier swap is lost
        // and has to be made again.
        Assert.True(Friend("Ben").BtnYes.activeSelf && Friend("Dan").BtnAdd.activeSelf);
        Host.Command("click GiftsInfo_pre#2.OnClickYes", TextWriter.Null);
        Host.Command("click GiftsInfo_pre#4.OnClickAdd", TextWriter.Null);

        Host.Command("click GiftSystem_pre.OnClickGifts", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => gifts.EndSendFBPanel.activeSelf, 5));
        // The second send goes to the third and fourth friends only.
        Assert.Equal("200003,200004", TestGame.Server.Requests.Last(r => r.Action == "getSendGift").Get("friend"));
        // The first friend was sent earlier, the second has been skipped, and the third and fourth
        // are now sent.
        Assert.Equal(new[] { true, false, true, true }, TestGame.Server.Player.Friends.Select(f => f.Sent));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheGiftListReplyFillsTheBagWithItsOptionalPartsDefaulted()
    {
        InLobby();
        BagDB bag = ControlMgr.Instance.m_DBMgr.m_BagDB;
        SettingDB set = ControlMgr.Instance.m_DBMgr.m_SettingDB;
        // The reply is fed straight to BagInfo_CallBack with no request: the first bag has bonus
        // but no coins, btn2 or double, and the second has those three but no bonus.
        bag.BagInfo_CallBack("<root><rate bonus=\"3000\"/><bag i=\"1\" bid=\"7\" type=\"1\" from=\"Anna\" aid=\"10001\" btype=\"1\" msg=\"Hi\" dt=\"today\" btn=\"Collect\" bonus=\"400\"/>"
            + "<bag i=\"2\" bid=\"8\" type=\"2\" from=\"Ben\" aid=\"0\" btype=\"1\" msg=\"Yo\" coins=\"900\" dt=\"today\" btn=\"Take\" btn2=\"All\" double=\"2\"/></root>");
        Assert.Equal(2, bag.V_BagInfoNum);
        BagDB.BagBonus anna = bag.F_GetRankByIndex(0), ben = bag.F_GetRankByIndex(1);
        // Id comes from bid, FBId from aid and Value from bonus, and Msg2, Btn2 and Rate default
        // to empty strings when their attributes are missing.
        Assert.Equal(new object[] { 7, "Anna", "10001", "", "400", "", "" }, new object[] { anna.Id, anna.SendName, anna.FBId, anna.Msg2, anna.Value, anna.Btn2, anna.Rate });
        // Msg2 takes coins, Rate takes double and Value is empty when bonus is missing.
        Assert.Equal(new object[] { 8, "900", "", "All", "2" }, new object[] { ben.Id, ben.Msg2, ben.Value, ben.Btn2, ben.Rate });
        // The rate element's bonus goes to SettingDB.V_RateCoins.
        Assert.Equal(3000, set.V_RateCoins);
        Assert.Null(set.V_BagPid);
        // An index past the list returns null, with no exception.
        Assert.Null(bag.F_GetRankByIndex(2));

        // A later reply replaces the list; one with no rate drops it.
        bag.BagInfo_CallBack("<root/>");
        Assert.Equal(0, bag.V_BagInfoNum);
        Assert.Equal(0, set.V_RateCoins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheInboxListsTheNewsAndAMessagesButtonOpensItsLink()
    {
        InLobby();
        Host.Command("click SettingSelPanel_pre.OnClickInBox", TextWriter.Null);
        // The inbox lists the two news items the server holds.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<InBoxListBox_pre>().Length == 2, 5));
        InBoxListBox_pre[] rows = Object.FindObjectsOfType<InBoxListBox_pre>();
        Assert.Equal(new[] { "Welcome", "Join us" }, rows.Select(r => r.Title.text));
        Assert.Equal("Meet other players on our page.", rows[1].Info.text);
        // A row without a link hides its button, while the second row shows one labelled "VISIT".
        Assert.False(rows[0].UrlBtn.activeSelf);
        Assert.True(rows[1].UrlBtn.activeSelf);
        Assert.Equal("VISIT", rows[1].BtnLab.text);
        // The second row is laid out below the first.
        Assert.True(rows[1].transform.localPosition.y < rows[0].transform.localPosition.y);

        Host.Command("click InBoxListBox_pre#2.ClickUrlBtn", TextWriter.Null);
        // Clicking the button opens the row's link, and Application records the address that was
        // opened.
        Assert.Equal("http://slots.example/fans", Application.LastOpenedURL);
        Assert.False(ControlMgr.Instance.m_PhoneHelper.canReLoad);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * Drives the shop, the not-enough-coins box, the piggy bank and the first-purchase offer end to
 * end through the running game and the test server. Each test clicks UI handlers through
 * Host.Command, then reads both the on-screen labels and the server's recorded requests and player
 * state. Purchases show up as calls to purchase on AndroidJavaObject, and they are answered unpaid
 * unless PayNextPurchase was called first. A credit needs both that paid answer and the server
 * player's NextPurchasePaid. Balances are checked twice, on the server's player and in
 * m_LvDB.V_GetNowPoint on the client, so a credit must reach both.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Sends a console click that names a handler as Type.Method, or as Type#n.Method to address
    /// one of several items such as ShopItem_pre#2. The command's output is thrown away, so a click
    /// that did nothing only shows up in the assertions that follow it.
    /// </summary>
    static void Click(string what) { Host.Command("click " + what, TextWriter.Null); }
    /// <summary>
    /// Fails the test if the engine logged any exception while it ran, and lists them all in the
    /// message. Tests call it last so that every earlier step is covered.
    /// </summary>
    static void NoExceptions() { Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions)); }

    /// <summary>Enters LotusDreams and opens the shop from the console's buy button; waits for the mall's reply.</summary>
    static ShopNew2_pre OpenShop(System.Action<GameServer.Player> setup = null)
    {
        // Quests are cleared first, and then the caller's setup runs on the same player before the
        // game starts, so the setup can override anything set here.
        SpinTests.InGame(p => { p.Quests.Clear(); if (setup != null) setup(p); });
        Click("GameConsole_pre.OnClickBuy");
        ShopNew2_pre shop = null;
        // The shop object exists before its content is filled. Requiring ShopFather to be active
        // waits for the mall reply to be applied, and each poll assigns shop, so the instance
        // returned is the one that was found.
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 10));
        return shop;
    }

    [Fact]
    public void TheShopShowsThePacksVipProgressMonthlyPassAndFreeCoinsWhichAreCollectedOnce()
    {
        // VIP level 1 with 300 points gives the progress figures checked below.
        ShopNew2_pre shop = OpenShop(p => { p.VipLevel = 1; p.VipPoints = 300; });
        // Exactly one mall request shows that opening the shop asks for its contents only once.
        Assert.Single(TestGame.Server.Requests, r => r.Action == "mall");
        Assert.False(shop.CoinsLoading.activeSelf);
        // The first and sixth packs as the test server lists them; amounts are shown with
        // thousands separators.
        Assert.Equal("20,000", shop.CoinsAll[0].text);
        Assert.Equal("1,500,000", shop.CoinsAll[5].text);
        Assert.Contains("$0.99", shop.CoinsPrice[0].text);
        Assert.Contains("50", shop.CoinsVip[5].text);
        // VIP 1 (100 points) toward VIP 2 (500) with 300: 200 to go, half the gap.
        Assert.Equal("200", shop.NextVipExp.text);
        Assert.Equal(0.5f, shop.VipExpSlider.sliderValue, 3);
        Assert.Equal("VIP_2", shop.NowVipCard.spriteName);
        Assert.Equal("VIP_3", shop.NextVipCard.spriteName);
        Assert.True(shop.MonthPlane.activeSelf);
        Assert.Equal("Receive 100,000 every day for 30 days", shop.MonthLabel.text);
        Assert.Equal("$4.99", shop.MonthButtomLabel.text);
        // The free-coins plane is visible because this player has not collected yet.
        Assert.True(shop.CollectPlane.activeSelf);
        Assert.Equal("5,000", shop.CollectGoldLabel.text);

        // Collect: the server pays the day's free coins once, and the plane hides.
        long coins = TestGame.Server.Player.Coins, shown = ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint;
        // Both balances were captured just before this click, so the assertions below can check
        // the exact 5,000 delta.
        Click("ShopNew2_pre.OnClickCollect");
        // The plane hides at once on the click, before the server answers; CoinsLoading2 covers
        // the request until it completes.
        Assert.False(shop.CollectPlane.activeSelf);
        Assert.True(TestGame.WaitFor(() => !shop.CoinsLoading2.activeSelf, 5));
        Assert.Equal(coins + 5000, TestGame.Server.Player.Coins);
        Assert.Equal(shown + 5000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);

        // Opened again, no free coins are offered.
        Click("ShopNew2_pre.F_ClosedAlert");
        // Waiting for the old shop to be destroyed keeps the FindObjectOfType below from returning
        // the stale instance.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShopNew2_pre>() == null, 5));
        Click("GameConsole_pre.OnClickBuy");
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 10));
        // The collected state survives reopening: no offer comes back, and the unchanged server
        // balance proves there was no second payout.
        Assert.False(shop.CollectPlane.activeSelf);
        Assert.Equal(coins + 5000, TestGame.Server.Player.Coins);
        NoExceptions();
    }

    /// <summary>Waits for the shop to close on the purchase's result and ShopPayEnd_pre to show it.</summary>
    static ShopPayEnd_pre PayEnd()
    {
        ShopPayEnd_pre end = null;
        // The result window and the shop's absence are required together. If the window exists
        // while the shop is still open, the results are queued behind the shop, as in the retry
        // test.
        Assert.True(TestGame.WaitFor(() => (end = Object.FindObjectOfType<ShopPayEnd_pre>()) != null && Object.FindObjectOfType<ShopNew2_pre>() == null, 5));
        return end;
    }

    [Fact]
    public void APackOrTheMonthlyPassIsAnsweredUnpaidAndVerifiedAsFailedWhileATestsPaidAnswerCreditsTheServersCoins()
    {
        ShopNew2_pre shop = OpenShop();
        long coins = TestGame.Server.Player.Coins, shown = ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint;
        // Counting the purchase calls beforehand lets the next assertion index exactly the call
        // this click makes, whatever calls are already recorded.
        int asked = AndroidJavaObject.CallsTo("purchase").Length;
        Click("ShopItem_pre#2.OnClickBuy");
        Assert.Equal("coins_2", AndroidJavaObject.CallsTo("purchase")[asked].Args[0]);
        // The loading overlay stays up while the store's answer is pending.
        Assert.True(shop.CoinsLoading.activeSelf);
        ShopPayEnd_pre end = PayEnd();
        // An unpaid answer shows the cancel state and not success.
        Assert.True(end.CancelObj.activeSelf);
        Assert.False(end.SucessObj.activeSelf);
        // The verify is posted after the result window appears, so it needs its own wait.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "getPayVerify"), 5));
        GameServer.ReceivedRequest verify = TestGame.Server.Requests.Single(r => r.Action == "getPayVerify");
        // Status 1 marks an unpaid answer, and pid names the product that was asked for.
        Assert.Equal("1", verify.Get("status"));
        Assert.Equal("coins_2", verify.Get("pid"));
        // Each purchase also sends one payTrack alongside its verify.
        Assert.Single(TestGame.Server.Requests, r => r.Action == "payTrack");
        Click("ShopPayEnd_pre.OnClickClose");

        // The monthly pass likewise.
        Click("GameConsole_pre.OnClickBuy");
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 10));
        Click("ShopNew2_pre.OnClickMonth");
        Assert.Equal("monthly1", AndroidJavaObject.CallsTo("purchase").Last().Args[0]);
        Assert.True(PayEnd().CancelObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "getPayVerify") == 2, 5));
        Assert.Equal("1", TestGame.Server.Requests.Last(r => r.Action == "getPayVerify").Get("status"));
        // A short pause gives any late credit time to land before the balances are asserted
        // unchanged.
        Host.Wait(0.5f);
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        Assert.Equal(shown, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        // An unpaid monthly pass grants no days.
        Assert.Equal(0, TestGame.Server.Player.MonthlyDaysLeft);
        Click("ShopPayEnd_pre.OnClickClose");

        // A test's own paid answer: verified (status 0, the receipt), the server credits the pack, and the
        // result shows it.
        Click("GameConsole_pre.OnClickBuy");
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 10));
        // The store answers the next purchase as paid with this receipt, and the server is set to
        // accept its verify; a credit needs both.
        AndroidJavaObject.PayNextPurchase("receipt-1");
        TestGame.Server.Player.NextPurchasePaid = true;
        Click("ShopItem_pre#3.OnClickBuy");
        end = PayEnd();
        verify = TestGame.Server.Requests.Last(r => r.Action == "getPayVerify");
        Assert.Equal("0", verify.Get("status"));
        Assert.Equal("receipt-1", verify.Get("pay"));
        // desc carries the purchase kind, which is SHOP for packs.
        Assert.Equal("SHOP", verify.Get("desc"));
        Assert.True(end.SucessObj.activeSelf);
        // The third pack's 120,000 coins and 5 VIP points appear on the result, and the coins are
        // credited to both balances.
        Assert.Equal("120,000", end.TotalNum.text);
        Assert.Equal("5", end.VipExp.text);
        Assert.Equal(coins + 120000, TestGame.Server.Player.Coins);
        Assert.Equal(shown + 120000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        NoExceptions();
    }

    /// <summary>
    /// A press and release in one call make a tap, not the long press that starts auto-spin.
    /// </summary>
    static void SpinShort(GameConsole_pre console)
    {
        console.OnClickSpin();
        console.OnClickSpinRelease();
    }

    [Fact]
    public void ASpinPastTheBalanceOpensTheShopAndThenTheOfferBoxOrTheBoxOrTheShopOnlyAsTheServersFlagSays()
    {
        // Flag 1: the shop, and as it closes the box with the reply's offer, whose buy is answered unpaid.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.Coins = 1000; });
        // 1,000 coins is below LotusDreams' 2,000 bet, so the spin is refused, and the server's
        // NotEnoughFlag decides what opens.
        SpinShort(console);
        ShopNew2_pre shop = null;
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 5));
        // Under this flag the box waits until the shop is closed.
        Assert.Null(Object.FindObjectOfType<NotEnoughCoinsBox>());
        Click("ShopNew2_pre.F_ClosedAlert");
        NotEnoughCoinsBox box = null;
        Assert.True(TestGame.WaitFor(() => (box = Object.FindObjectOfType<NotEnoughCoinsBox>()) != null, 5));
        Assert.Null(Object.FindObjectOfType<ShopNew2_pre>());
        // The box shows the reply's offer, which here is the first pack at $0.99.
        Assert.Equal("20,000", box.CoinsLabel.text);
        Assert.Equal("$0.99", box.PriceLabel.text);
        Click("NotEnoughCoinsBox.OnClickBuy");
        Assert.Equal("coins_1", AndroidJavaObject.CallsTo("purchase").Last().Args[0]);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShopPayEnd_pre>() != null, 5));
        Assert.True(Object.FindObjectOfType<ShopPayEnd_pre>().CancelObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "getPayVerify"), 5));
        Assert.Equal("1", TestGame.Server.Requests.Single(r => r.Action == "getPayVerify").Get("status"));
        Click("ShopPayEnd_pre.OnClickClose");
        // After the whole flow the server balance is still the starting 1,000.
        Assert.Equal(1000, TestGame.Server.Player.Coins);

        // Flag 2: the box only; closing it reports Cancel and nothing follows (no ad is ready).
        TestGame.Server.Player.NotEnoughFlag = 2;
        // The flag is read from the reply to the next refused spin, so it is set before spinning.
        SpinShort(console);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<NotEnoughCoinsBox>() != null, 5));
        Assert.Null(Object.FindObjectOfType<ShopNew2_pre>());
        Click("NotEnoughCoinsBox.OnClickClose");
        // Closing the box records Cancel as the alert manager's last result.
        Assert.Equal(EM_AlertRetVal.Cancel, ControlMgr.Instance.m_AlertMgr.V_getLastAlertRetVal);

        // Flag 3: the shop only.
        TestGame.Server.Player.NotEnoughFlag = 3;
        Host.Wait(2);
        SpinShort(console);
        // The failure message includes the number of spin requests, so a failing run shows whether
        // the spin reached the server.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShopNew2_pre>() != null, 5), "shop " + TestGame.Server.Requests.Count(r => r.Action == "spin"));
        Click("ShopNew2_pre.F_ClosedAlert");
        Host.Wait(0.5f);
        Assert.Null(Object.FindObjectOfType<ShopNew2_pre>());
        Assert.Null(Object.FindObjectOfType<NotEnoughCoinsBox>());
        Assert.Equal(1000, TestGame.Server.Player.Coins);
        // The console still shows the unchanged balance.
        Assert.Equal("$1,000", console.GoldNum.text);

        // The reply's ad flag, with a video ready: the box, and as it is closed the video offer.
        TestGame.Server.Player.NotEnoughAd = true;
        Host.Wait(2);
        SpinShort(console);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<NotEnoughCoinsBox>() != null, 5));
        Click("NotEnoughCoinsBox.OnClickClose");
        // With the reply's ad flag set, closing the box leads to the video offer instead of
        // nothing.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MoneyNotEnoughAd_pre>() != null, 3));
        NoExceptions();
    }

    [Fact]
    public void ThePiggyBankShowsItsSavingsAndItsPurchaseIsVerifiedAsFailedUnlessATestPaysIt()
    {
        // The piggy bank starts with 40,000 saved and a multiplier of 2.
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.PiggyCoins = 40000; p.PiggyMultiply = 2; });
        long coins = TestGame.Server.Player.Coins, shown = ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint;
        console.OnClickPig();
        PigCoins_pre pig = null;
        Assert.True(TestGame.WaitFor(() => (pig = Object.FindObjectOfType<PigCoins_pre>()) != null && pig.All.activeSelf, 5));
        Assert.Equal("40,000", pig.PigCoins.text);
        // The multiplier label is shown as "X" followed by the factor.
        Assert.Equal("X 2", pig.MultLable.text);
        Click("PigCoins_pre.OnClickBuy");
        Assert.Equal("piggy1", AndroidJavaObject.CallsTo("purchase").Last().Args[0]);
        // The pig window closes as the result window appears.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShopPayEnd_pre>() != null && Object.FindObjectOfType<PigCoins_pre>() == null, 5));
        Assert.True(Object.FindObjectOfType<ShopPayEnd_pre>().CancelObj.activeSelf);
        // Piggy purchases are verified through getPiggyPay and not getPayVerify; Single also
        // proves only one was sent.
        Assert.Equal("1", TestGame.Server.Requests.Single(r => r.Action == "getPiggyPay").Get("status"));
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        Click("ShopPayEnd_pre.OnClickClose");

        // A test's paid answer: the server pays the savings times the multiplier, and the pig shows its end.
        console.OnClickPig();
        Assert.True(TestGame.WaitFor(() => (pig = Object.FindObjectOfType<PigCoins_pre>()) != null && pig.All.activeSelf, 5));
        // Both the store's paid answer and the server's acceptance are set, as for shop packs.
        AndroidJavaObject.PayNextPurchase("pig-1");
        TestGame.Server.Player.NextPurchasePaid = true;
        Click("PigCoins_pre.OnClickBuy");
        // On a paid purchase the pig switches to its AfterBuy state instead of closing.
        Assert.True(TestGame.WaitFor(() => pig.AfterBuy.activeSelf, 5));
        GameServer.ReceivedRequest verify = TestGame.Server.Requests.Last(r => r.Action == "getPiggyPay");
        Assert.Equal("0", verify.Get("status"));
        Assert.Equal("PIGY", verify.Get("desc"));
        // 40,000 saved times the multiplier of 2 is 80,000, credited to both balances, and the
        // savings go back to 0.
        Assert.Equal(coins + 80000, TestGame.Server.Player.Coins);
        Assert.Equal(shown + 80000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal(0, TestGame.Server.Player.PiggyCoins);
        NoExceptions();
    }

    [Fact]
    public void PurchaseRulesEachKindItsVerifyRetriesOnEmptyRepliesDuplicatesIgnoredUnpaidNeverCredits()
    {
        ShopNew2_pre shop = OpenShop();
        GameServer.Player player = TestGame.Server.Player;
        long coins = player.Coins, shown = ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint;

        // Unpaid never credits, even when the server would take the next purchase as paid.
        player.NextPurchasePaid = true;
        // NextPurchasePaid alone is not enough: without PayNextPurchase the store answers unpaid,
        // the verify carries status 1, and nothing is credited.
        Click("ShopItem_pre#1.OnClickBuy");
        PayEnd();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "getPayVerify"), 5));
        Assert.Equal("1", TestGame.Server.Requests.Single(r => r.Action == "getPayVerify").Get("status"));
        // A short pause lets any wrong credit arrive before the balances are compared.
        Host.Wait(0.3f);
        Assert.Equal(coins, player.Coins);
        Assert.Equal(shown, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Click("ShopPayEnd_pre.OnClickClose");

        // The monthly pass's kind is MONTHLY: paid, the pass is held and the shop then offers its day's coins once.
        Click("GameConsole_pre.OnClickBuy");
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 10));
        // The store pays this purchase with receipt month-1, which later lines use to count this
        // purchase's verifies.
        AndroidJavaObject.PayNextPurchase("month-1");
        Click("ShopNew2_pre.OnClickMonth");
        Assert.True(PayEnd().SucessObj.activeSelf);
        GameServer.ReceivedRequest verify = TestGame.Server.Requests.Last(r => r.Action == "getPayVerify");
        // The monthly pass is verified with desc MONTHLY.
        Assert.Equal("MONTHLY", verify.Get("desc"));
        // Buying the pass credits 100,000 at once and gives 30 days.
        Assert.Equal(coins + 100000, player.Coins);
        Assert.Equal(30, player.MonthlyDaysLeft);
        Click("ShopPayEnd_pre.OnClickClose");
        Click("GameConsole_pre.OnClickBuy");
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 10));
        // While the pass is held, its button becomes COLLECT and the no-pass cover stays hidden.
        Assert.Equal("COLLECT", shop.MonthButtomLabel.text);
        Assert.False(shop.NoMonthButtom.activeSelf);
        Click("ShopNew2_pre.OnClickMonth");
        // NoMonthButtom appears at once when the day's coins are claimed, before the server
        // answers.
        Assert.True(shop.NoMonthButtom.activeSelf);
        Assert.True(TestGame.WaitFor(() => !shop.CoinsLoading2.activeSelf, 5));
        // The collect adds 10,000 on top of the 100,000 credited at purchase, for 110,000 in all.
        Assert.Equal(coins + 110000, player.Coins);
        Assert.Equal(shown + 110000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);

        // The store delivers the same paid answer again: verified again, the same reply is ignored.
        ControlMgr.Instance.m_PhoneHelper.SendMessage("BuyItemInfo_CallBack", "{\"ret\":\"true\",\"desc\":\"month-1\",\"sign\":\"test\",\"msg\":\"\"}");
        // Counting by the pay field isolates the two verifies of the month-1 receipt.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "getPayVerify" && r.Get("pay") == "month-1") == 2, 5));
        Host.Wait(0.5f);
        // The repeated reply opens no result window and credits nothing.
        Assert.Null(Object.FindObjectOfType<ShopPayEnd_pre>());
        Assert.Equal(coins + 110000, player.Coins);
        Assert.Equal(shown + 110000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);

        // Empty replies: the verify is posted again up to five times in all, showing "try" and then "Received".
        for (int i = 0; i < 5; i++) TestGame.Server.SetNextReply("getPayVerify", "<root></root>");
        player.NextPurchasePaid = true;
        AndroidJavaObject.PayNextPurchase("pack-2");
        Click("ShopItem_pre#2.OnClickBuy");
        // The retries post this receipt's verify five times in all.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "getPayVerify" && r.Get("pay") == "pack-2") == 5, 10));
        Host.Wait(1);
        // After a further second the count is still five, so the retries stop there.
        Assert.Equal(5, TestGame.Server.Requests.Count(r => r.Action == "getPayVerify" && r.Get("pay") == "pack-2"));
        // Its results wait behind the shop, which stays open with its loading cleared.
        Assert.False(shop.CoinsLoading.activeSelf);
        Click("ShopNew2_pre.F_ClosedAlert");
        ShopPayEnd_pre end = null;
        Assert.True(TestGame.WaitFor(() => (end = Object.FindObjectOfType<ShopPayEnd_pre>()) != null, 5));
        // Closing the shop releases the queued results: first the Try state, and after closing
        // that, the Fails state.
        Assert.True(end.TryObj.activeSelf);
        Click("ShopPayEnd_pre.OnClickClose");
        Assert.True(TestGame.WaitFor(() => (end = Object.FindObjectOfType<ShopPayEnd_pre>()) != null && end.FailsObj.activeSelf, 5));
        // The failed purchase adds nothing to the 110,000 already credited.
        Assert.Equal(coins + 110000, player.Coins);
        NoExceptions();
    }

    [Fact]
    public void TheFirstPurchaseOfferShowsTheLobbysOfferAndItsPurchaseIsAnsweredUnpaid()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear());
        long coins = TestGame.Server.Player.Coins;
        console.OnClickFirstBuy();
        FirstBuy_pre offer = null;
        // The label is filled from the lobby's offer after the window opens, so the wait requires
        // it to be non-empty.
        Assert.True(TestGame.WaitFor(() => (offer = Object.FindObjectOfType<FirstBuy_pre>()) != null && offer.CoinsLabel.text != "", 5));
        Assert.Equal("200,000", offer.CoinsLabel.text);
        Assert.Equal("$0.99", offer.PricesLabel.text);
        // VIP points are labelled as Status Points.
        Assert.Equal("+10 Status Points", offer.VipPointsLabel.text);
        Click("FirstBuy_pre.OnClickGoto");
        Assert.Equal("first_1", AndroidJavaObject.CallsTo("purchase").Last().Args[0]);
        // The offer window closes as the result window appears.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShopPayEnd_pre>() != null && Object.FindObjectOfType<FirstBuy_pre>() == null, 5));
        Assert.True(Object.FindObjectOfType<ShopPayEnd_pre>().CancelObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "getPayVerify"), 5));
        GameServer.ReceivedRequest verify = TestGame.Server.Requests.Single(r => r.Action == "getPayVerify");
        Assert.Equal("1", verify.Get("status"));
        Assert.Equal("first_1", verify.Get("pid"));
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        // An unpaid answer leaves the first-purchase offer unbought.
        Assert.False(TestGame.Server.Player.FirstBuyBought);
        NoExceptions();
    }
}

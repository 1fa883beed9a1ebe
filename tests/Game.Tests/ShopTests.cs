using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static void Click(string what) { Host.Command("click " + what, TextWriter.Null); }
    static void NoExceptions() { Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions)); }

    /// <summary>Enters LotusDreams and opens the shop from the console's buy button; waits for the mall's reply.</summary>
    static ShopNew2_pre OpenShop(System.Action<GameServer.Player> setup = null)
    {
        SpinTests.InGame(p => { p.Quests.Clear(); if (setup != null) setup(p); });
        Click("GameConsole_pre.OnClickBuy");
        ShopNew2_pre shop = null;
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 10));
        return shop;
    }

    [Fact]
    public void TheShopShowsThePacksVipProgressMonthlyPassAndFreeCoinsWhichAreCollectedOnce()
    {
        ShopNew2_pre shop = OpenShop(p => { p.VipLevel = 1; p.VipPoints = 300; });
        Assert.Single(TestGame.Server.Requests, r => r.Action == "mall");
        Assert.False(shop.CoinsLoading.activeSelf);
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
        Assert.True(shop.CollectPlane.activeSelf);
        Assert.Equal("5,000", shop.CollectGoldLabel.text);

        // Collect: the server pays the day's free coins once, and the plane hides.
        long coins = TestGame.Server.Player.Coins, shown = ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint;
        Click("ShopNew2_pre.OnClickCollect");
        Assert.False(shop.CollectPlane.activeSelf);
        Assert.True(TestGame.WaitFor(() => !shop.CoinsLoading2.activeSelf, 5));
        Assert.Equal(coins + 5000, TestGame.Server.Player.Coins);
        Assert.Equal(shown + 5000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);

        // Opened again, no free coins are offered.
        Click("ShopNew2_pre.F_ClosedAlert");
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShopNew2_pre>() == null, 5));
        Click("GameConsole_pre.OnClickBuy");
        Assert.True(TestGame.WaitFor(() => (shop = Object.FindObjectOfType<ShopNew2_pre>()) != null && shop.ShopFather.activeSelf, 10));
        Assert.False(shop.CollectPlane.activeSelf);
        Assert.Equal(coins + 5000, TestGame.Server.Player.Coins);
        NoExceptions();
    }
}

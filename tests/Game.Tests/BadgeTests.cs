/*
 * A spin for which the server grants badge type 4 must open BadgeGet_pre with its icon, bonus and
 * VIP points. The server already credits the bonus, but the console's coin label leaves it out
 * until the popup closes. Closing it brings the label, LevelDB's coins and the server into
 * agreement and empties the pending bonus list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BadgeTests
{
    [Fact]
    public void ABadgeASpinEarnsShowsAfterTheSpinAndItsBonusCountsOntoTheCoinsOnClose()
    {
        GameConsole_pre console = SpinTests.InGame();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        // Cost and coins are read before the spin, so the expected balances can be derived from
        // them.
        long cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost, coins = TestGame.Server.Player.Coins;
        // The lobby brought the badges, none earned yet.
        Assert.Equal(5, lv.BadgesInfoList.Count);
        Assert.Equal(0, lv.BadgesInfoList.Single(m => m.type == 4).lvl);
        // The five-of-a-kind badge's first level.
        TestGame.Server.Player.NextBadge = 4;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BadgeGet_pre>() != null, 15));
        BadgeGet_pre badge = Object.FindObjectOfType<BadgeGet_pre>();
        Assert.Equal("Cj_4", badge.IconSprite.spriteName);
        Assert.Equal("$20,000", badge.BonusLabel.text);
        Assert.Equal("+10", badge.VipPointLabel.text);
        // The server already holds coins − cost + 20000, while the label still shows coins − cost.
        Assert.Equal(coins - cost + 20000, TestGame.Server.Player.Coins);
        Assert.Equal("$" + (coins - cost).ToString("n0"), console.GoldNum.text);
        LevelDB.BadgesInfo medal = lv.BadgesInfoList.Single(m => m.type == 4);
        // The badge's record must move from level 0 to level 1.
        Assert.Equal(1, medal.lvl);
        Assert.Equal(40000, medal.bonus);

        Host.Command("click BadgeGet_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        // The pending bonus is consumed on close, so the list is empty.
        Assert.Empty(lv.BadgesBonusList);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BadgeGet_pre>() == null && SpinTests.Idle(console), 5));
        Assert.Equal(TestGame.Server.Player.Coins, lv.V_GetNowPoint);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

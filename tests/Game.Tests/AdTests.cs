using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>Logs in and waits in the lobby until the video settings (getAds) have come.</summary>
    static LevelDB InLobby()
    {
        TestGame.Start();
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && ControlMgr.Instance.m_DBMgr.m_LvDB.V_AdCoins == "5000", 15));
        Host.Wait(1);
        return ControlMgr.Instance.m_DBMgr.m_LvDB;
    }

    [Fact]
    public void AWatchedVideoPaysItsBonusOnceAndAnUnfinishedOneNothing()
    {
        LevelDB lv = InLobby();
        long coins = lv.V_GetNowPoint;
        Assert.Equal(coins, TestGame.Server.Player.Coins);

        // Back to the lobby's offer opens the video offer, whose video plays to the end.
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobbyAd, "lobby");
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MoneyNotEnoughAd_pre>() != null, 3));
        MoneyNotEnoughAd_pre offer = Object.FindObjectOfType<MoneyNotEnoughAd_pre>();
        Assert.True(TestGame.WaitFor(() => offer.CollectSuccess.activeSelf, 6));
        Assert.Equal("5,000", offer.CollectSuccessTitle.text);
        Assert.Equal(coins + 5000, lv.V_GetNowPoint);
        Assert.Equal(coins + 5000, TestGame.Server.Player.Coins);
        Assert.Equal(1f, Time.timeScale);
        GameServer.ReceivedRequest bonus = TestGame.Server.Requests.Single(r => r.Action == "getAdBonus");
        Assert.Equal("true", bonus.Get("complete"));
        offer.gameObject.SendMessage("OnClickClose");
        Host.Wait(0.2f);
        Assert.Null(Object.FindObjectOfType<MoneyNotEnoughAd_pre>());

        // A video left before its end closes the offer and pays nothing.
        AndroidAds.NextFinished = false;
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobbyAd, "lobby");
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MoneyNotEnoughAd_pre>() != null, 3));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MoneyNotEnoughAd_pre>() == null, 3));
        Host.Wait(2.5f);
        Assert.Equal(coins + 5000, lv.V_GetNowPoint);
        Assert.Equal(coins + 5000, TestGame.Server.Player.Coins);
        Assert.Single(TestGame.Server.Requests, r => r.Action == "getAdBonus");
        Assert.Equal(1f, Time.timeScale);

        // With no video ready the offer closes at once, the game is not held and nothing is asked.
        AndroidAds.Ready = false;
        try
        {
            int shown = AndroidAds.Shown;
            ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1");
            Host.Wait(0.5f);
            Assert.Null(Object.FindObjectOfType<MoneyNotEnoughAd_pre>());
            Assert.Equal(shown, AndroidAds.Shown);
            Assert.Equal(1f, Time.timeScale);
        }
        finally { AndroidAds.Ready = true; }
        Host.Wait(2.5f);
        Assert.Equal(coins + 5000, lv.V_GetNowPoint);
        Assert.Single(TestGame.Server.Requests, r => r.Action == "getAdBonus");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * Tests the welcome-back pop-up shown on entering the lobby. InLobbyWelcomedBack starts the game
 * with 30,000 welcome-back coins over 3 days and waits for the pop-up in the lobby scene. The
 * tests then check that the coins are credited once, whether the pop-up closes itself or is closed
 * with Esc.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class WelcomeBonusTests
{
    static WelcomeBonus_pre InLobbyWelcomedBack()
    {
        // The server credits the 30,000 at login, so the player starts at 100,000 + 30,000.
        TestGame.Start(p => { p.WelcomeBackCoins = 30000; p.WelcomeBackDays = 3; });
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectOfType<WelcomeBonus_pre>() != null, 15));
        Host.Wait(0.2f);
        return Object.FindObjectOfType<WelcomeBonus_pre>();
    }

    [Fact]
    public void ALoginWithWelcomeBackCoinsShowsThemOnEnteringTheLobbyAndPaysThemOnce()
    {
        WelcomeBonus_pre welcome = InLobbyWelcomedBack();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        Assert.Equal(100000 + 30000, TestGame.Server.Player.Coins);
        Assert.Equal(TestGame.Server.Player.Coins, lv.V_GetNowPoint);
        Assert.Equal("$ 130,000", welcome.CoinLab1.text);
        Assert.Equal("$ 30,000", welcome.CoinLab2.text);
        Assert.Equal("3", welcome.CoinLab3.text);
        // The pop-up closes on its own within 10 seconds; afterwards the pending welcome money is
        // 0 and the points stay at 130,000 rather than doubling.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<WelcomeBonus_pre>() == null, 10));
        Assert.Equal(0, lv.V_WelcomeBonueAllMoney);
        Assert.Equal(130000, lv.V_GetNowPoint);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void EscClosesItOnceAndTheTimerThenClosesNothingElse()
    {
        InLobbyWelcomedBack();
        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
        Host.Wait(0.1f);
        Assert.Null(Object.FindObjectOfType<WelcomeBonus_pre>());
        // An unrelated error dialog opened after Esc must survive the nine seconds during which
        // the pop-up's timer would have run.
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30004");
        Host.Wait(9);
        Assert.NotNull(Object.FindObjectOfType<GameSysErr_pre>());
        Assert.Equal(130000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

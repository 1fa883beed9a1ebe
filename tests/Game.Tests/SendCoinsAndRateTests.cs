/*
 * Checks two coin grants that the server pays only once: the free-coin gift offered when a spin
 * leaves the balance too low, and the rating bonus reached through a daily task. Each test
 * compares the client's coin count, LevelDB.V_GetNowPoint, with the server player's balance after
 * the pay-out and again after a refused second request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SendCoinsAndRateTests
{
    [Fact]
    public void ASpinThatLeavesTooFewCoinsOffersTheGiftAndCollectingItPaysItOnceOnly()
    {
        // 6,000 coins: the 2,000 spin leaves 4,000, below the gift's 5,000.
        GameConsole_pre console = SpinTests.InGame(p => p.Coins = 6000);
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // The gift pop-up appears once the spin has finished and the balance has fallen below the
        // gift's threshold.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<SendCoins_pre>() != null, 15));
        SendCoins_pre gift = Object.FindObjectOfType<SendCoins_pre>();
        Assert.Equal("Free Coins!", gift.InfoLab1.text);
        Assert.Equal("Here are 20000 free coins to keep you spinning.", gift.InfoLab2.text);
        Assert.Equal("Free gift 1 of 3", gift.InfoLab3.text);

        Host.Command("click SendCoins_pre.OnClickCollect", System.IO.TextWriter.Null);
        // 4,000 left after the spin plus the 20,000 gift gives 24,000.
        Assert.True(TestGame.WaitFor(() => lv.V_GetNowPoint == 24000, 5));
        Assert.Equal(24000, TestGame.Server.Player.Coins);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));

        // Asking again is refused: the refusal shows and nothing more is paid.
        lv.F_SendCoin();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GameSysErr_pre>() != null, 5));
        Assert.Equal(24000, lv.V_GetNowPoint);
        Assert.Equal(24000, TestGame.Server.Player.Coins);
        // Two sendCoin requests went out, the paid one and the refused one.
        Assert.Equal(2, TestGame.Server.Requests.Count(r => r.Action == "sendCoin"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheRateTaskOpensTheRatingWhichPaysTheValueShownOnce()
    {
        // A fourth task with index 4 is added, so its row is named MissionTask_4.
        GameConsole_pre console = SpinTests.InGame(p => p.Tasks.Add(new GameServer.DailyTask { Index = 4, Content = "Rate us", Type = "13", Target = 1 }));
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        long coins = lv.V_GetNowPoint;
        Host.Command("click GameConsole_pre.OnClickMission", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<DailyMission_pre>().Length == 4, 5));
        // OnClickStart is sent to that row's game object, the same as tapping its start button.
        Object.FindObjectsOfType<DailyMission_pre>().Single(r => r.name == "MissionTask_4").gameObject.SendMessage("OnClickStart");
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GoToRate_pre>() != null, 5));
        GoToRate_pre rate = Object.FindObjectOfType<GoToRate_pre>();
        Assert.Equal("10,000", rate.MoneyLab.text);
        // The loading part shows while the getRateBonus request is pending, and the bonus part
        // shows once the reply arrives.
        Assert.True(rate.LoadingObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => rate.BonusObj.activeSelf, 5));
        Assert.Single(TestGame.Server.Requests, r => r.Action == "getRateBonus");
        // The server has already credited the bonus, but the client waits for the collect click.
        Assert.Equal(coins + 10000, TestGame.Server.Player.Coins);

        Host.Command("click GoToRate_pre.OnClickCollect", System.IO.TextWriter.Null);
        // Collecting adds the bonus to the client's coins at once, while the label is waited for
        // below.
        Assert.Equal(coins + 10000, lv.V_GetNowPoint);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + (coins + 10000).ToString("n0"), 5));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GoToRate_pre>() == null, 5));

        // Rating again is refused: nothing more is paid.
        ControlMgr.Instance.m_DBMgr.m_SettingDB.F_GetRateUsResult();
        Host.Wait(1);
        Assert.Equal(2, TestGame.Server.Requests.Count(r => r.Action == "getRateBonus"));
        Assert.Equal(coins + 10000, TestGame.Server.Player.Coins);
        Assert.Equal(coins + 10000, lv.V_GetNowPoint);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * OpenWheel reaches the lobby with a day bonus due and opens the DailyTurntable alert over it. The
 * wheel asks the server once with dailyMegaSpin and enables its spin button when ready. After
 * spinning, the prize's position in V_DailyTurntable picks the slot the wheel must stop on, at 36
 * degrees a slot. The tests check that the prize is credited once, that a second spin on the same
 * day closes the wheel with nothing credited, and that the paid extra spin goes to the Android
 * purchase call and is reported unpaid.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DailyWheelTests
{
    /// <summary>The wheel as DayBonusNew8's spin opens it, over the lobby.</summary>
    static DailyTurntable_pre OpenWheel(System.Action<GameServer.Player> setup = null)
    {
        FiveDayBonusTests.InLobbyWithDayBonusDue(setup);
        // Passing true for over shows the wheel at once, even with another alert open.
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTurntable, string.Empty, null, string.Empty, true);
        Host.Wait(0.2f);
        return Object.FindObjectOfType<DailyTurntable_pre>();
    }

    [Fact]
    public void TheWheelStopsOnTheServersPrizeShowsItsPartsAndCreditsTheTotalOnce()
    {
        DailyTurntable_pre wheel = OpenWheel();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        long coins = lv.V_GetNowPoint;
        // An enabled spin collider means the server's answer has arrived.
        Assert.True(TestGame.WaitFor(() => wheel.SpinButton.GetComponent<BoxCollider>().enabled, 5));
        Assert.Single(TestGame.Server.Requests, r => r.Action == "dailyMegaSpin");
        Host.Command("click DailyTurntable_pre.OnClickSpin", TextWriter.Null);
        // The wait covers the whole spin animation before the stop is checked.
        Host.Wait(9);

        // IndexOf returns −1 when the prize is not among the entries, and the index on the next
        // line then throws.
        int slot = lv.V_DailyTurntable.IndexOf(lv.V_DailyTurntableBonus.ToString());
        Assert.Equal(lv.V_DailyTurntableBonus.ToString("n0"), wheel.TurntableList[slot].text);
        // Negating z and taking mod 360 twice keeps the angle in 0–360. Slot 2, for example, must
        // stop near 360 − 72 = 288, within 2 degrees.
        float angle = ((-wheel.TurntablePre.localEulerAngles.z) % 360 + 360) % 360;
        Assert.InRange(angle, (360 - 36 * slot) % 360 - 2f, (360 - 36 * slot) % 360 + 2f);
        // The credited total is the spin prize plus the days bonus.
        long total = lv.V_DailyTurntableBonus + lv.V_DailyTurntableDaysBonus;
        Assert.Equal(total.ToString("n0"), wheel.TotalWin.text);
        Assert.Equal("2", wheel.DailyNum.text);
        Assert.True(wheel.EffArr1[1].activeSelf);
        Assert.True(wheel.EndObj.activeSelf);

        Host.Command("click DailyTurntable_pre.OnClickCollect", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DailyTurntable_pre>() == null, 5));
        Assert.Equal(coins + total, lv.V_GetNowPoint);
        Assert.Equal(lv.V_GetNowPoint, TestGame.Server.Player.Coins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ASecondSpinTheSameDayIsRefusedAndClosesTheWheelWithoutCredit()
    {
        // A LastWheelDay of today makes the server refuse the spin. The wheel then closes itself
        // with Cancel and credits nothing.
        DailyTurntable_pre wheel = OpenWheel(p => p.LastWheelDay = System.DateTime.Today);
        long coins = ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint;
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DailyTurntable_pre>() == null, 5));
        Assert.Equal(coins, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        Assert.Equal(ControlMgr.Instance.m_AlertMgr.V_getLastAlertRetVal, EM_AlertRetVal.Cancel);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ThePaidExtraSpinGoesToTheBillingAndIsAnsweredUnpaid()
    {
        CollectBox_pre box = FiveDayBonusTests.InLobbyWithDayBonusDue();
        long coins = ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint;
        Host.Command("click CollectBox_pre.OnClick", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DayBonusNew8>() != null, 5));
        Host.Wait(0.2f);
        DayBonusNew8 day = Object.FindObjectOfType<DayBonusNew8>();
        Assert.True(day.ExtraSpin.activeSelf);
        Assert.Equal("$ 4.99", day.ExtraPrice.text);
        // Counting purchase calls before the click isolates the click's own call, whose first
        // argument must be "megaspin".
        int asked = AndroidJavaObject.CallsTo("purchase").Length;
        Host.Command("click DayBonusNew8.OnClickExtraSpin", TextWriter.Null);
        Assert.Equal(asked + 1, AndroidJavaObject.CallsTo("purchase").Length);
        Assert.Equal("megaspin", AndroidJavaObject.CallsTo("purchase")[asked].Args[0]);

        // The store's answer: not paid.
        ControlMgr.Instance.m_PhoneHelper.SendMessage("BuyItemInfo_CallBack", "{\"ret\":\"false\",\"desc\":\"\",\"sign\":\"\",\"msg\":\"cancelled\"}");
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "getMegaSpinPay"), 5));
        // The pause lets anything that follows the getMegaSpinPay request settle before the
        // balances are compared.
        Host.Wait(1);
        Assert.Equal("1", TestGame.Server.Requests.First(r => r.Action == "getMegaSpinPay").Get("status"));
        Assert.Equal(coins, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * Drives the two LuckyWheels bonus wheels end to end through the running game and the test server.
 * AWinningSpinOpens first primes the server with the wheel to bring. It then forces winning reels,
 * spins until the wheel component appears and measures the base win from the server's balance.
 * Each test then clicks through the wheel with Host commands and checks labels, server requests
 * and credited coins. Collect or close must hand the machine back idle, and every test ends by
 * asserting the engine logged no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpinTurntableTests
{
    /// <summary>Reels whose middle row wins three of icon 1 on line 1: 5 x the bet a line.</summary>
    const string Winning = "2,1,3,4,1,5,6,1,7,8,2,3,4,5,6";

    /// <summary>Enters LuckyWheels and spins reels that win after offer sets the server's wheel: the wheel of style
    /// opens as the win's display ends. Returns the spin's win.</summary>
    static long AWinningSpinOpens<T>(GameConsole_pre console, System.Action offer) where T : Component
    {
        // Both values are read before the spin so the win can be separated from the bet that the
        // spin deducts.
        long coins = TestGame.Server.Player.Coins, cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost;
        // The offer must run before the spin, since the server picks the wheel while answering
        // that spin.
        offer();
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = Winning;
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // Allows up to 20 seconds, which covers the reel stop and the win display that comes
        // before the wheel.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<T>() != null, 20));
        // Half a second more lets the wheel finish opening before the caller reads its labels.
        Host.Wait(0.5f);
        // Adds the cost back because the balance change is net of the bet. With coins 1000, cost
        // 100 and a balance of 1400 after the spin, the win is 1400 - 1000 + 100 = 500.
        long win = TestGame.Server.Player.Coins - coins + cost;
        Assert.True(win > 0);
        return win;
    }

    [Fact]
    public void LuckyWheelsMultiplierWheelTurnsFreeToTheServersSegmentAndPaysItsBaseTimesThatOnceOnCollect()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "LuckyWheels");
        long win = AWinningSpinOpens<SpinTurntable_pre>(console, () => TestGame.Server.Player.NextWinMultiply = "7");
        SpinTurntable_pre wheel = Object.FindObjectOfType<SpinTurntable_pre>();
        // Taken after the spin's win is already credited, so the later check sees only the wheel's
        // payout.
        long coins = TestGame.Server.Player.Coins;
        Assert.Equal(win.ToString("n0"), wheel.TotalWin.text);
        // Segment 7, which the server was told to pick, carries the x10 shown on its label.
        Assert.Equal("10\nX", wheel.Turntable_value[7].text);
        Assert.Equal("$1.99", wheel.price.text);
        // No turn has been used yet, and collect stays hidden until the free turn ends.
        Assert.Equal("0/3", wheel.collect.text);
        Assert.False(wheel.CollectButtonObj.activeSelf);

        // Its free turn: the server's segment 7 (x10), where the wheel stops, lighting a marker with its value.
        Host.Command("click SpinTurntable_pre.OnClickSpin", System.IO.TextWriter.Null);
        // Collect appearing marks the end of the turn, so the angle and labels are read only after
        // it.
        Assert.True(TestGame.WaitFor(() => wheel.CollectButtonObj.activeSelf, 20));
        Assert.Equal(wheel.SetAngles[7], wheel.TurntableObj[0].transform.localEulerAngles.z);
        Assert.Equal((10 * win).ToString("n0"), wheel.TotalWin.text);
        Assert.True(wheel.MiniGoldTurntable[0].activeSelf);
        Assert.Equal("10", wheel.MiniGoldTurntableLable[0].text);
        Assert.Equal("1/3", wheel.collect.text);

        // Collect: the server credits base x 10 once, the coins count up to its balance and spinning goes on.
        Host.Command("click SpinTurntable_pre.OnClickCollect", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<SpinTurntable_pre>() == null && SpinTests.Idle(console), 10));
        // The balance is exactly 10 times the base above the pre-wheel balance, so the payout was
        // made once.
        Assert.Equal(coins + 10 * win, TestGame.Server.Player.Coins);
        // A single bonus request shows that collect asked the server only once.
        Assert.Single(TestGame.Server.Requests, r => r.Action == "getWinMultiplyBonus");
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        // Checking again after two more seconds proves the count-up stopped at the balance.
        Host.Wait(2);
        Assert.Equal("$" + TestGame.Server.Player.Coins.ToString("n0"), console.GoldNum.text);
        // Collect resets the stored base to "0", so a later wheel cannot reuse this win.
        Assert.Equal("0", ControlMgr.Instance.m_DBMgr.m_SettingDB.SpinTurntable_base);
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // Two spin requests in all: the one from the helper and this one.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2 && SpinTests.Idle(console), 15));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.Null(Object.FindObjectOfType<SpinTurntable_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void LuckyWheelsLuckyWheelsTurnIsBoughtThroughBillingWhichAnswersUnpaidSoNothingTurnsOrIsCredited()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "LuckyWheels");
        // This server flag makes the spin bring the purchasable wheel instead of the multiplier
        // wheel.
        long win = AWinningSpinOpens<SpinTurntable2_pre>(console, () => TestGame.Server.Player.NextLuckySpin = true);
        SpinTurntable2_pre wheel = Object.FindObjectOfType<SpinTurntable2_pre>();
        long coins = TestGame.Server.Player.Coins;
        Assert.Equal(win.ToString("n0"), wheel.Value.text);
        // The title's ceiling is the base win times the top multiplier, x10, which matches
        // MultLabel[8].
        Assert.Equal("Spin to win 2X to 10X Up to $" + (10 * win).ToString("n0"), wheel.TitleBonus.text);
        Assert.Equal("FOR $4.99", wheel.Price.text);
        Assert.Equal("X2", wheel.MultLabel[0].text);
        Assert.Equal("X10", wheel.MultLabel[8].text);

        // Its turn is bought: the billing stand-in answers not paid, the client reports it to the server, and the wheel
        // stays where it was with its buttons, its loading cleared and nothing won.
        Host.Command("click SpinTurntable2_pre.OnClickTurntable", System.IO.TextWriter.Null);
        // The purchase call is recorded on the Android bridge, and its first argument names the
        // product.
        Assert.Equal("lucky_spin", AndroidJavaObject.CallsTo("purchase").Last().Args[0]);
        // Loading shows as soon as the click happens and must clear once billing answers.
        Assert.True(wheel.loading.activeSelf);
        Assert.True(TestGame.WaitFor(() => !wheel.loading.activeSelf, 5));
        // Exactly one pay report reaches the server, carrying status "1".
        Assert.Equal("1", TestGame.Server.Requests.Single(r => r.Action == "luckySpinPay").Get("status"));
        Host.Wait(1);
        Assert.True(wheel.Close.activeSelf && wheel.TurntableBtn.activeSelf);
        Assert.False(wheel.winEff.activeSelf);
        // An angle of 0 shows the wheel never turned.
        Assert.Equal(0f, wheel.TurntableObj.transform.localEulerAngles.z);
        // No gold is granted through the shop data either.
        Assert.Equal(0, ControlMgr.Instance.m_DBMgr.m_ShopDB.V_GetGold);
        Assert.Equal(coins, TestGame.Server.Player.Coins);

        // Closing credits nothing and hands back.
        Host.Command("click SpinTurntable2_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<SpinTurntable2_pre>() == null && SpinTests.Idle(console), 10));
        Host.Wait(2);
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        Assert.Equal("$" + coins.ToString("n0"), console.GoldNum.text);
        // Closing resets the stored active flag to "0".
        Assert.Equal("0", ControlMgr.Instance.m_DBMgr.m_SettingDB.SpinTurntable2_Active);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AMultiplierWheelsBoughtTurnIsUnpaidSoItsCollectPaysTheFreeTurnsSegmentOnly()
    {
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "LuckyWheels");
        // The server is told to pick segment 3, and the free turn's payout below shows it
        // multiplies by 5.
        long win = AWinningSpinOpens<SpinTurntable_pre>(console, () => TestGame.Server.Player.NextWinMultiply = "3");
        SpinTurntable_pre wheel = Object.FindObjectOfType<SpinTurntable_pre>();
        long coins = TestGame.Server.Player.Coins;
        Host.Command("click SpinTurntable_pre.OnClickSpin", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => wheel.CollectButtonObj.activeSelf, 20));
        Assert.Equal((5 * win).ToString("n0"), wheel.TotalWin.text);

        // No turn is left: spin opens the buy panel, and buying answers unpaid, giving no turn.
        Host.Command("click SpinTurntable_pre.OnClickSpin", System.IO.TextWriter.Null);
        // With the free turn used up, spin switches to the buy panel and hides the main wheel
        // instead of turning it.
        Assert.True(wheel.Buy.activeSelf);
        Assert.False(wheel.MainTurntable.activeSelf);
        Host.Command("click SpinTurntable_pre.OnClickBuy", System.IO.TextWriter.Null);
        Assert.Equal("win_multiply", AndroidJavaObject.CallsTo("purchase").Last().Args[0]);
        // The pay report arrives after billing answers, so the test waits for it before reading
        // its status.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Any(r => r.Action == "winMultiplyPay"), 5));
        Host.Wait(1);
        Assert.Equal("1", TestGame.Server.Requests.Single(r => r.Action == "winMultiplyPay").Get("status"));
        // The loading overlay is cleared and no bought-turn indicator lights, so no turn was
        // granted.
        Assert.False(wheel.LoadingAdmin.activeSelf);
        Assert.DoesNotContain(wheel.BuyTurntable, b => b.activeSelf);
        // The buy attempt is still counted in the setting data even though billing did not pay.
        Assert.Equal("1", ControlMgr.Instance.m_DBMgr.m_SettingDB.SpinTurntable_buyCount);
        Assert.Equal(coins, TestGame.Server.Player.Coins);

        // Back on the wheel, spin still finds no turn; collect pays the free turn's x5 once.
        Host.Command("click SpinTurntable_pre.OnCloseI", System.IO.TextWriter.Null);
        Host.Command("click SpinTurntable_pre.OnClickSpin", System.IO.TextWriter.Null);
        Assert.True(wheel.Buy.activeSelf);
        // Only the free turn reached the server as a spin; the repeated tap only reopened the buy
        // panel.
        Assert.Single(TestGame.Server.Requests, r => r.Action == "winMultiplySpin");
        Host.Command("click SpinTurntable_pre.OnCloseI", System.IO.TextWriter.Null);
        Host.Command("click SpinTurntable_pre.OnClickCollect", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<SpinTurntable_pre>() == null && SpinTests.Idle(console), 10));
        // The balance is exactly five times the base above the pre-wheel balance, so the unpaid
        // purchase added nothing.
        Assert.Equal(coins + 5 * win, TestGame.Server.Player.Coins);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

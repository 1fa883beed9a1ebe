/*
 * Tests the ClockTower time bar end to end against the test server: its countdown label, its
 * slider moving with each paid spin, and the full-bar bonus. Player state is seeded before the
 * game loads: 48 of 50 spins done and 1,000 seconds left. The test then checks the bar UI against
 * SlotsMachineDB's V_TimeBar fields and the server's coin balance. The steps must run in order.
 * Two non-winning spins fill the bar, and the bonus pop-up appears only after the second spin. The
 * coin label catches up with the server only after the pop-up is collected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeBarTests
{
    /// <summary>
    /// Formats seconds as hh:mm:ss with two-digit fields; e.g. 3725 gives "01:02:05", and 999 gives
    /// "00:16:39".
    /// </summary>
    private static string Clock(int seconds)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    [Fact]
    public void ClockTowersTimeBarCountsDownMovesWithEachSpinAndItsFullBarsBonusPaysOnClose()
    {
        // ClockTower's time bar: 48 of 50 paid spins done, 1,000 seconds left; filling it pays 50,000 + 10 a second left.
        GameConsole_pre console = SpinTests.InGame(p =>
        {
            p.Quests.Clear();
            p.FindMachine(106).TimeBarGo = 48;
            p.FindMachine(106).TimeBarEnds = System.DateTime.Now.AddSeconds(1000);
        }, "ClockTower");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        TimeBar_pre bar = Object.FindObjectOfType<TimeBar_pre>();
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        // Exactly one timeBar request for machine 106 must be sent while entering the game, so the
        // bar's state comes from a single fetch.
        Assert.Single(TestGame.Server.Requests, r => r.Action == "timeBar" && r.Get("sid") == "106");
        Assert.True(bar.MainObj.activeSelf);
        Assert.True(bar.TimeBarType2.activeSelf);
        Assert.Equal("Spin 50 times before time runs out!", bar.TimeBarTypeLab2.text);
        // The slider animates rather than jumping, so the test polls for up to 3 seconds until it
        // shows 48/50 = 0.96.
        Assert.True(TestGame.WaitFor(() => bar.DiamondSlide.sliderValue == 48f / 50, 3));
        int time = slots.V_TimeBarTime;
        // Some seconds pass while the scene loads, so the remaining time is checked as a range
        // below the 1,000 that was seeded.
        Assert.InRange(time, 970, 999);
        Assert.Equal(Clock(time), bar.TimeBarTimeLab.text);
        Assert.True(TestGame.WaitFor(() => bar.TimeBarTimeLab.text == Clock(time - 1), 1.5f));
        Host.Wait(1.5f);
        // After about 1.5 + 1.5 seconds the clock has dropped by exactly two ticks, so it counts
        // down in whole seconds.
        Assert.Equal(time - 2, slots.V_TimeBarTime);
        Assert.Equal(Clock(time - 2), bar.TimeBarTimeLab.text);

        // A paid spin on reels that win nothing moves it to 49.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // This is the first spin request of the test, so the count is 1; Idle means the reels have
        // stopped.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 1 && SpinTests.Idle(console), 15));
        Assert.Equal(49, slots.V_TimeBarGo);
        Assert.True(TestGame.WaitFor(() => bar.DiamondSlide.sliderValue == 49f / 50, 3));
        Assert.Null(Object.FindObjectOfType<TimeBarBonus_pre>());

        // The next fills it: the server credits its bonus with the spin, and the pop-up opens once the reels stop.
        long coins = TestGame.Server.Player.Coins, cost = slots.V_PlayCost;
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<TimeBarBonus_pre>() != null, 15));
        TimeBarBonus_pre bonus = Object.FindObjectOfType<TimeBarBonus_pre>();
        long perSeconds = slots.V_TimeBarBonusT;
        // The per-second part is 10 × the seconds left when the bar filled, e.g. 998 s gives
        // 9,980, so it stays within 9,000–9,990.
        Assert.InRange(perSeconds, 9000, 9990);
        Assert.Equal(50000, slots.V_TimeBarBonusC);
        Assert.Equal(50000 + perSeconds, slots.V_TimeBarBonusAll);
        // The server has already applied both the spin cost and the full bonus when it answers
        // this spin.
        Assert.Equal(coins - cost + 50000 + perSeconds, TestGame.Server.Player.Coins);
        Assert.Equal("$50,000", bonus.TimeBarC.text);
        Assert.Equal("$" + perSeconds.ToString("n0"), bonus.TimeBarI.text);
        Assert.Equal("$" + (50000 + perSeconds).ToString("n0"), bonus.TimeBarT.text);
        Assert.True(TestGame.WaitFor(() => bar.DiamondSlide.sliderValue == 1, 3));
        Host.Wait(1);
        // The console still shows the pre-bonus balance, coins − cost, while the pop-up is open,
        // so the bonus has not yet been counted up on screen.
        Assert.Equal("$" + (coins - cost).ToString("n0"), console.GoldNum.text);

        // Collecting counts the coins up to the server's balance; the bar empties and stops until the next spin brings the new one.
        // An Esc as it closes credits nothing more: the coins shown never pass that balance.
        Host.Command("click TimeBarBonus_pre.F_ClosedAlert", System.IO.TextWriter.Null);
        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
        long most = 0;
        // Tracks the highest value the coin label ever shows. If the label overshot the balance,
        // the maximum could never equal the server's coins, and the wait would fail.
        Assert.True(TestGame.WaitFor(() => (most = System.Math.Max(most, long.Parse(console.GoldNum.text.Substring(1), System.Globalization.NumberStyles.AllowThousands))) == TestGame.Server.Player.Coins, 5));
        Assert.Equal(0, bar.DiamondSlide.sliderValue);
        Assert.Equal("", bar.TimeBarTimeLab.text);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<TimeBarBonus_pre>() == null && SpinTests.Idle(console), 10));
        Assert.Equal(0, slots.V_TimeBarBonusAll);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // Spin count 3 means the initial spin plus the two that filled the bar; the new bar
        // restarts at 1 with roughly an hour on its clock.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 3 && SpinTests.Idle(console), 15));
        Assert.Equal(1, slots.V_TimeBarGo);
        Assert.InRange(slots.V_TimeBarTime, 3500, 3600);
        Assert.Equal(Clock(slots.V_TimeBarTime), bar.TimeBarTimeLab.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class DailyBarBonusTests
{
    [Fact]
    public void TheDaysFirstLoginAnnouncesTheDailyBarBonusItsPopUpShowsItOnceAndTheNextSpinPaysIt()
    {
        // The pop-up opens on entering a machine, with the login's bonus.
        GameConsole_pre console = SpinTests.InGame(p => p.LastDailyBar = System.DateTime.Today.AddDays(-1));
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long coins = TestGame.Server.Player.Coins, cost = slots.V_PlayCost;
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DailyBarBonus_pre>() != null, 5));
        Assert.Equal("$10,000", Object.FindObjectOfType<DailyBarBonus_pre>().TimeBarT.text);

        // Collecting counts it onto the shown coins; the pop-up closes and hands the spin back.
        Host.Command("click DailyBarBonus_pre.F_ClosedAlert", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + (coins + 10000).ToString("n0"), 5));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<DailyBarBonus_pre>() == null && SpinTests.Idle(console), 10));
        Assert.Equal(0, slots.V_DailyBarBonusAll);

        // The next spin (winning nothing) is credited with it, once; no pop-up opens again.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        for (int spins = 1; spins <= 2; spins++)
        {
            console.OnClickSpin();
            console.OnClickSpinRelease();
            Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == spins && SpinTests.Idle(console), 15));
            Assert.Equal(coins - spins * cost + 10000, TestGame.Server.Player.Coins);
            Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5), console.GoldNum.text);
            Assert.Null(Object.FindObjectOfType<DailyBarBonus_pre>());
        }
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

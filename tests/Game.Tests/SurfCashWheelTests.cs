/*
 * Drives WaveRider's wheel bonus. ToWheel tells the server which wheel the next spin brings, given
 * as pointers, jackpot tier and stop slot joined by underscores, then spins until
 * SurfCashTurntable appears. The tests read the stored wheel data, the slot visuals found by path
 * through Slot, the prize labels and the final angle. They then close the wheel and check that the
 * balance and the console's gold label agree and that spinning resumes normally.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SurfCashWheelTests
{
    /// <summary>Enters WaveRider, spins with the wheel the stand-in is told to bring and waits for it.</summary>
    static GameConsole_pre ToWheel(string next)
    {
        GameConsole_pre console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextSurfCash = next; }, "WaveRider");
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<SurfCashTurntable>() != null, 20));
        return console;
    }

    static Transform Slot(SurfCashTurntable wheel, int i)
    {
        // Slots are children named by their index, 0 to 19 in these tests.
        return wheel.transform.Find("AllTurntable/FatherPanel/main/Turntable/TurntableFather/MultMain/" + i);
    }

    [Fact]
    public void WaveRidersWheelTurnsToTheServersJackpotSlotAndPaysThatJackpotOnce()
    {
        // One icon (one pointer), the grand jackpot (tier 3), stopping on slot 2, a jackpot slot.
        GameConsole_pre console = ToWheel("1_3_2");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        // grand uses the same grand-jackpot formula the jackpot panel shows: 1000000 plus 50 times
        // the cost.
        long cost = slots.V_PlayCost, grand = 1000000 + 50 * cost;
        string[] data = slots.V_NowMission.SurfCashTurntableAll;
        // From index 2 on come the tier, ten multipliers with -1 marking jackpot slots, the stop
        // slot and the jackpot amount. Index 1 is checked below only as an icon index.
        Assert.Equal(new[] { "3", "2,3,-1,5,8,10,-1,15,20,50", "2", grand.ToString() }, data.Skip(2));
        Assert.Equal("19", slots.F_GetIconByIndex(int.Parse(data[1])));
        SurfCashTurntable wheel = Object.FindObjectOfType<SurfCashTurntable>();
        Assert.True(wheel.Finger[0].activeSelf);
        Assert.False(wheel.Finger[1].activeSelf);
        Assert.True(wheel.SurfCashEffArr[3].activeSelf);
        Assert.Equal("zhuan3", wheel.TurntableBg.spriteName);
        // The 20 slots repeat the ten multipliers, so slot i shows entry i mod 10. Slot 0 shows 2,
        // and slot 19 shows entry 9, which is 50.
        Assert.Equal("2", Slot(wheel, 0).Find("LabelFather/mult").GetComponent<UILabel>().text);
        Assert.Equal("50", Slot(wheel, 19).Find("LabelFather/mult").GetComponent<UILabel>().text);
        // Slot 2 maps to -1, so it shows a sprite and hides its label. Slot 12, also entry 2,
        // shows the tier-3 jackpot sprite.
        Assert.True(Slot(wheel, 2).Find("SpriteFather").gameObject.activeSelf);
        Assert.False(Slot(wheel, 2).Find("LabelFather").gameObject.activeSelf);
        Assert.Equal("jackpot3", Slot(wheel, 12).Find("SpriteFather/Sprite").GetComponent<UISprite>().spriteName);

        // The wheel shows its prize, and a tap turns it to the server's slot.
        Assert.True(TestGame.WaitFor(() => wheel.AllTurntable.activeSelf, 4));
        Assert.Equal(grand.ToString("n0"), wheel.AllBonus.text);
        Assert.Equal(grand.ToString("n0"), wheel.JackpotBonus.text);
        Assert.Equal("0", wheel.CoinsBonus.text);
        // The wheel is tapped twice, five seconds apart, and the jackpot panel opening afterwards
        // marks that it has stopped.
        Host.Command("click SurfCashTurntable.OnClickTurntable", TextWriter.Null);
        Host.Wait(5);
        Host.Command("click SurfCashTurntable.OnClickTurntable", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => wheel.JackpotBonusObj.activeSelf, 8));
        // The range is 36 ± 1, which is 2 × 18, just as the next test's 54 is 3 × 18 for slot 3.
        Assert.InRange(wheel.TurntableObj.transform.localEulerAngles.z, 35f, 37f);

        // The jackpot counts up, then the total shows; collecting pays it once and hands the spin back.
        Assert.True(TestGame.WaitFor(() => wheel.AllBonusObj.activeSelf, 6));
        Assert.Equal(grand.ToString("n0"), wheel.JackpotEffLabel.text);
        // The server credited the jackpot with the spin, so this balance is already the target of
        // the count-up.
        long coins = TestGame.Server.Player.Coins;
        Host.Command("click SurfCashTurntable.OnClickClose", TextWriter.Null);
        // Close clears the stored wheel data at once, before the hand-back finishes.
        Assert.Null(slots.V_NowMission.SurfCashTurntableAll);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + coins.ToString("n0"), 8));
        Host.Wait(2);
        // Checking again after two seconds proves the label stays at the balance.
        Assert.Equal("$" + coins.ToString("n0"), console.GoldNum.text);
        Assert.Null(Object.FindObjectOfType<SurfCashTurntable>());

        // The next spin goes as usual.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2 && SpinTests.Idle(console), 15));
        Assert.Null(Object.FindObjectOfType<SurfCashTurntable>());
        // The balance is exactly one cost lower, so the close credited nothing further and this
        // spin won nothing.
        Assert.Equal(coins - cost, TestGame.Server.Player.Coins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ThreePointersPayTheirSlotsMultipliersTimesTheCostWhenTheWheelTurnsByItself()
    {
        // Three icons, stopping on slot 3: slots 3, 4 and 5 pay 5 + 8 + 10 times the cost.
        GameConsole_pre console = ToWheel("3_0_3");
        long cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost;
        SurfCashTurntable wheel = Object.FindObjectOfType<SurfCashTurntable>();
        Assert.True(wheel.Finger[2].activeSelf);
        // With three pointers, the pointer frame is rotated 18 degrees.
        Assert.Equal(18f, wheel.TurntableFather.transform.localEulerAngles.z, 0);
        Assert.True(TestGame.WaitFor(() => wheel.AllTurntable.activeSelf, 4));
        // Slots 3, 4 and 5 hold entries 5, 8 and 10, so the total is 5 + 8 + 10 = 23 times the
        // cost.
        Assert.Equal((23 * cost).ToString("n0"), wheel.CoinsBonus.text);
        Assert.Equal("0", wheel.JackpotBonus.text);
        // Without a tap, the wheel turns by itself and reaches the total within 20 seconds.
        Assert.True(TestGame.WaitFor(() => wheel.AllBonusObj.activeSelf, 20));
        // No jackpot slot was hit, so the jackpot panel never opens.
        Assert.False(wheel.JackpotBonusObj.activeSelf);
        Assert.InRange(wheel.TurntableObj.transform.localEulerAngles.z, 53f, 55f);
        Host.Command("click SurfCashTurntable.OnClickClose", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 8));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

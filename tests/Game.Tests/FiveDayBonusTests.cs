/*
 * Checks the daily bonus in the lobby. The server player is set so that the third day of a
 * five-day run is due. The box's SPIN opens the day tiles, their spin opens the daily wheel, and
 * collecting pays the wheel plus the day's bonus once. A second test has the server refuse a claim
 * that is no longer due, which leaves coins alone and the box ready to spin again.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FiveDayBonusTests
{
    /// <summary>The lobby with the day's bonus due on the third day of a run (two days collected).</summary>
    public static CollectBox_pre InLobbyWithDayBonusDue(Action<GameServer.Player> setup = null)
    {
        // A last bonus yesterday with two days done makes day 3 due today. setup runs after these
        // settings, so a test can change more.
        TestGame.Start(p => { p.LastDayBonus = DateTime.Today.AddDays(-1); p.DayBonusDays = 2; if (setup != null) setup(p); });
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && UnityEngine.Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
        Host.Wait(2);
        return UnityEngine.Object.FindObjectOfType<CollectBox_pre>();
    }

    static DayBonusNew8 Open(CollectBox_pre box)
    {
        Assert.Equal("SPIN", box.ContionNumNew.text);
        Host.Command("click CollectBox_pre.OnClick", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => UnityEngine.Object.FindObjectOfType<DayBonusNew8>() != null, 5));
        // A short wait after the pop-up appears, before its tiles are read.
        Host.Wait(0.2f);
        return UnityEngine.Object.FindObjectOfType<DayBonusNew8>();
    }

    [Fact]
    public void TheBoxsSpinOpensTheRunsTilesTurnsTheWheelAndCreditsTheDaysBonusOnce()
    {
        CollectBox_pre box = InLobbyWithDayBonusDue();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        long coins = lv.V_GetNowPoint;
        DayBonusNew8 day = Open(box);
        DayBonusItem_pre[] tiles = day.GetComponentsInChildren<DayBonusItem_pre>();
        Assert.Equal(5, tiles.Length);
        Assert.True(tiles[0].Collected.enabled && tiles[1].Collected.enabled);
        Assert.Equal("CanCollectBg", tiles[2].BackGround.spriteName);
        Assert.False(tiles[3].Collected.enabled || tiles[4].Collected.enabled);
        Assert.Equal("DAY 3", tiles[2].DayNumStr.text);
        Assert.Equal("6,000", tiles[2].BonusStr.text);

        Host.Command("click DayBonusNew8.OnClickSpin", TextWriter.Null);
        // The wheel is ready once its spin button's collider is enabled, that is, once the button
        // can be clicked.
        Assert.True(TestGame.WaitFor(() => UnityEngine.Object.FindObjectOfType<DailyTurntable_pre>() != null
            && UnityEngine.Object.FindObjectOfType<DailyTurntable_pre>().SpinButton.GetComponent<BoxCollider>().enabled, 5));
        Host.Command("click DailyTurntable_pre.OnClickSpin", TextWriter.Null);
        // Waits nine seconds before reading the wheel's result.
        Host.Wait(9);
        // The wheel pays both parts, which are read before Collect.
        long wheel = lv.V_DailyTurntableBonus + lv.V_DailyTurntableDaysBonus;
        Host.Command("click DailyTurntable_pre.OnClickCollect", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => UnityEngine.Object.FindObjectOfType<DayBonusNew8>() == null, 6));
        Host.Wait(0.5f);

        // The total is the starting coins plus the wheel's two parts plus day 3's 6000. The
        // server's coins must match, and exactly one getSlotClaim with stu 1 must have been sent.
        Assert.Equal(coins + wheel + 6000, lv.V_GetNowPoint);
        Assert.Equal(lv.V_GetNowPoint, TestGame.Server.Player.Coins);
        Assert.Single(TestGame.Server.Requests, r => r.Action == "getSlotClaim" && r.Get("stu") == "1");
        Assert.Equal(3, lv.V_PlayerDayPayBonus.day);
        // The box now counts down from just under an hour, and the prefix allows for seconds
        // already gone.
        Assert.StartsWith("Collect in 00:59:5", box.ContionNum.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ACollectTheServerFindsNotDueIsRefusedAndTheBoxOffersTheSpinAgain()
    {
        // The wheel is spent today; the claim is collected elsewhere after the lobby asked.
        CollectBox_pre box = InLobbyWithDayBonusDue(p => p.LastWheelDay = DateTime.Today);
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        long coins = lv.V_GetNowPoint;
        Open(box);
        // Setting LastClaim after the pop-up opened means the claim is already taken by the time
        // the spin is sent.
        TestGame.Server.Player.LastClaim = DateTime.Now;
        Host.Command("click DayBonusNew8.OnClickSpin", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => UnityEngine.Object.FindObjectOfType<GameSysErr_pre>() != null, 5));
        // The refusal closes the day pop-up without opening the wheel, and nothing is paid on
        // either side.
        Assert.Null(UnityEngine.Object.FindObjectOfType<DayBonusNew8>());
        Assert.Null(UnityEngine.Object.FindObjectOfType<DailyTurntable_pre>());
        Assert.Equal(coins, lv.V_GetNowPoint);
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        Assert.True(box.GetBonus.enabled);
        Assert.Equal("SPIN", box.ContionNumNew.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

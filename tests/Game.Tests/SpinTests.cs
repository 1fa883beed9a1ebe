/*
 * Plays the slot machine end to end. InGame logs in, enters a machine from its lobby tile and
 * returns the console; tests then set the test server's next spin reply, tap spin, and check the
 * slots DB, the console labels and the recorded requests. LotusDreams' bet is 2,000 on a starting
 * balance of 100,000, so the reply templates' plg is the balance after the bet and the win. Idle,
 * meaning the spin button is back and SpinBox2 is enabled, marks the end of a spin.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpinTests
{
    /// <summary>
    /// {0} fills both win and the line's last field, {1} the line's third field, {2} special and
    /// {3} plg. For example, a 4,000 win gives plg 100,000 − 2,000 + 4,000 = 102,000.
    /// </summary>
    const string WinningReply = "<root><result icons=\"2,5,3,3,5,4,4,5,1,1,5,2,2,5,3\" win=\"{0}\" line=\"1,5,{1},{0}\" special=\"{2}\" plg=\"{3}\" exp=\"2000\" cutexp=\"2000\" /></root>";

    /// <summary>
    /// plg 98,000 is the starting 100,000 less the 2,000 bet.
    /// </summary>
    const string NoWinReply = "<root><result icons=\"1,2,3,4,5,6,7,8,1,2,3,4,5,6,7\" win=\"0\" line=\"\" special=\"\" plg=\"98000\" exp=\"2000\" cutexp=\"2000\" /></root>";

    static void Spin(GameConsole_pre console)
    {
        console.OnClickSpin();
        console.OnClickSpinRelease();
    }

    static int Spins()
    {
        // Counts the spin requests the server has received, so tests can tell taps that started a
        // spin from taps that were ignored.
        return TestGame.Server.Requests.Count(r => r.Action == "spin");
    }

    public static bool Idle(GameConsole_pre console)
    {
        return console.SpinObj.activeSelf && console.SpinBox2.enabled;
    }

    /// <summary>Logs in and enters a machine from its lobby tile; settle is the wait after the Game scene opens.</summary>
    public static GameConsole_pre InGame(System.Action<GameServer.Player> setup = null, string machine = "LotusDreams", float settle = 3)
    {
        TestGame.Start(setup);
        // Waits for the lobby scene "Scence" with its machine tiles; this wait is not asserted,
        // and the final scene check catches a failure.
        TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15);
        Host.Wait(2);
        // Single throws unless exactly one tile has this machine's name.
        Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == machine).OnClick();
        TestGame.WaitFor(() => Application.loadedLevelName == "Game", 15);
        Host.Wait(settle);
        Assert.Equal("Game", Application.loadedLevelName);
        return Object.FindObjectOfType<GameConsole_pre>();
    }

    [Fact]
    public void ASpinDebitsTheBetStopsOnTheServersIconsAndPaysTheWinningLine()
    {
        GameConsole_pre console = InGame();
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        Assert.Equal(2000, slots.V_PlayCost);
        TestGame.Server.SetNextReply("spin", string.Format(WinningReply, 4000, 3, "", 102000));
        Spin(console);
        // The bet is debited locally as soon as the spin starts, before any reply arrives.
        Assert.Equal(98000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Host.Wait(10);
        // The request carries the machine's sid, 101 for LotusDreams.
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spin" && r.Get("sid") == "101");
        // The icons are read in the reply's order: index 0 is the list's first entry and index 1
        // its second.
        Assert.Equal("5", slots.F_GetIconByIndex(1));
        Assert.Equal("2", slots.F_GetIconByIndex(0));
        Assert.Equal(1, slots.V_WinRuleNum);
        // The reply's plg sets the final balance, and the console shows it with a $ prefix.
        Assert.Equal(102000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal("$102,000", console.GoldNum.text);
        Assert.Equal("$4,000", console.WinNum.text);
        Assert.True(console.SpinBox2.enabled);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void BetUpDownAndMaxChangeTheCostWithinTheMachinesBets()
    {
        GameConsole_pre console = InGame();
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long start = slots.V_PlayCost;
        Host.Command("click GameConsole_pre.OnClickAdd", System.IO.TextWriter.Null);
        long up = slots.V_PlayCost;
        Assert.True(up > start);
        Host.Command("click GameConsole_pre.OnClickMinus", System.IO.TextWriter.Null);
        Assert.Equal(start, slots.V_PlayCost);
        Host.Command("click GameConsole_pre.OnClickMaxBet", System.IO.TextWriter.Null);
        // The maximum bet is the level's MaxBet times the machine's OpenRule.
        Assert.Equal(ControlMgr.Instance.m_DBMgr.m_LvDB.V_MaxBet * slots.V_NowMission.OpenRule, slots.V_PlayCost);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ASpinWithFewerCoinsThanTheBetTakesNothingAndOpensTheShop()
    {
        GameConsole_pre console = InGame(p => p.Coins = 1000);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShopNew2_pre>() != null, 5));
        // A refused spin changes neither the local balance nor the server's.
        Assert.Equal(1000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.Equal(1000, TestGame.Server.Player.Coins);
        Assert.Equal("$1,000", console.GoldNum.text);
    }

    [Fact]
    public void ATapOnStopOnceTheResultIsInStopsTheReelsAtOnceAndATapBeforeItDoesNothing()
    {
        GameConsole_pre console = InGame();
        // SpinEnds records the time of the latest SpinEnd event.
        SpinEnds ends = new SpinEnds();
        ControlMgr.Instance.m_EventMgr.RegisterEvent(EM_GAMEEVENT.SpinEnd, ends);
        TestGame.Server.SetNextReply("spin", NoWinReply);
        Spin(console);
        Host.Wait(0.1f);
        // A tap 0.1 seconds in, before the result has arrived: StopObj is not shown yet, so the
        // tap does nothing.
        Spin(console);
        Assert.False(console.StopObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => console.StopObj.activeSelf, 5));
        float stop = Time.time;
        Spin(console);
        Assert.True(TestGame.WaitFor(() => Idle(console), 5));
        // The time from the stop tap to the end of the spin.
        float stopped = ends.At - stop;
        // The taps during the spin did not start another spin.
        Assert.Equal(1, Spins());

        Host.Wait(2);
        TestGame.Server.SetNextReply("spin", NoWinReply);
        Spin(console);
        Assert.True(TestGame.WaitFor(() => console.StopObj.activeSelf, 5));
        float result = Time.time;
        Assert.True(TestGame.WaitFor(() => Idle(console), 5));
        // A spin left alone must take at least 0.5 seconds longer from its result to its end than
        // the stopped one did.
        Assert.True(stopped < ends.At - result - 0.5f);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    /// <summary>
    /// Kept on the event manager for the test's whole run; each SpinEnd overwrites At, so only the
    /// last end is kept.
    /// </summary>
    class SpinEnds : EventHandler
    {
        public float At;

        public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
        {
            At = Time.time;
        }
    }

    [Fact]
    public void AutoSpinRunsItsCountOrUntilTheStopTapAndALongPressStartsIt()
    {
        // Seeded reels: a random five of a kind would wait for its tap and stop the auto-spin; no level up's pop-up either.
        GameConsole_pre console = InGame(p => p.LevelStepExp = 1000000);
        // Starts an auto-spin of 10 spins.
        Host.Command("click GameConsole_pre.OnClick10", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Spins() == 10 && Idle(console), 90));
        Host.Wait(5);
        // Five quiet seconds later there are still 10 spins, so the run stopped at its count.
        Assert.Equal(10, Spins());

        console.OnClickSpin();
        Host.Wait(1.5f);
        // Pressing, holding for 1.5 seconds and releasing through OnClickedSpinRelease is the long
        // press.
        console.OnClickedSpinRelease();
        Assert.Equal(9998, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_AutoSpinNum);
        Assert.True(TestGame.WaitFor(() => Spins() == 12, 20));
        // A tap during auto-spin sets the count to 0, and the next ten seconds bring no spin
        // beyond 12.
        Spin(console);
        Assert.Equal(0, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_AutoSpinNum);
        Host.Wait(10);
        Assert.Equal(12, Spins());
        Assert.True(Idle(console));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void FiveOfAKindShowsFiveInARowAndABigWinTheBigWinPopUpOfItsSize()
    {
        GameConsole_pre console = InGame();
        // A 2,000 bet winning 40,000 is 20 times the bet: the mega tier, "1".
        TestGame.Server.SetNextReply("spin", string.Format(WinningReply, 40000, 5, "", 138000));
        Spin(console);
        // The five-in-a-row pop-up shows first, and closing it leads on to the big win.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FiveInARow_pre>() != null, 10));
        Host.Command("click FiveInARow_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => GameObject.Find("BigWinNew(Clone)") != null, 5));
        BigWinNew_pre bigWin = Object.FindObjectOfType<BigWinNew_pre>();
        // Only the second of the first four titles is active, which is the mega tier.
        Assert.Equal(new[] { false, true, false, false }, bigWin.Titles.Take(4).Select(t => t.activeSelf));
        // The big win pop-up closes by itself.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BigWinNew_pre>() == null, 10));
        Assert.True(TestGame.WaitFor(() => Idle(console), 5));
        // 100,000 − 2,000 + 40,000 gives the 138,000 shown.
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$138,000", 5));
        Assert.Equal("$40,000", console.WinNum.text);
        Assert.Null(Object.FindObjectOfType<FiveInARow_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ALevelUpShowsTheServersBonusAndPlayOnTheMachineItOpensLoadsThatMachine()
    {
        GameConsole_pre console = InGame(p =>
        {
            p.Level = 5;
            // The player is 3,000 experience short of level 6, which is LuckyParrot's unlock
            // level.
            p.Exp = p.ExpAtLevel(6) - 3000;
            p.FindMachine(102).UnlockLevel = 6;
        });
        string packs = System.IO.Path.Combine(ControlMgr.Instance.m_DBMgr.V_ResPath, "ms2");
        System.IO.Directory.CreateDirectory(packs);
        // Writes LuckyParrot's pack under the resource path, so the unlocked machine can be
        // loaded.
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(packs, "luckyparrot.ab"), TestGame.Server.Pack("LuckyParrot"));
        // Reels that win nothing (the game's test icons go with the spin), so the coins are the bets and the bonus.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        // A spin short of the level's experience asks for no level up.
        Spin(console);
        Assert.True(TestGame.WaitFor(() => Idle(console), 10));
        Assert.DoesNotContain(TestGame.Server.Requests, r => r.Action == "getSlotLvlUp");
        ControlMgr.Instance.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD = true;
        Spin(console);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<PlayerLevelUpNew_pre>() != null, 15));
        PlayerLevelUpNew_pre levelUp = Object.FindObjectOfType<PlayerLevelUpNew_pre>();
        Assert.Equal("6", levelUp.LvNum2.text);
        // The level-up offered one share.
        Assert.Equal(1, TestGame.Server.Player.SharesOffered);
        // Its video button offers a video (getAds' lvlup) to a player who has passed an offer for one.
        Assert.True(TestGame.WaitFor(() => levelUp.GetComponentInChildren<VideoCoins3_pre>().SpeedUp.activeSelf, 1));
        // The bonus label shows the amount times the multiplier.
        Assert.Equal("$6,000 x 1 = $6,000", levelUp.BonusNum2.text);
        // The video closes the pop-up, plays once the unlock notice is left and pays what it shows, the level's bonus.
        levelUp.GetComponentInChildren<VideoCoins3_pre>().OnClick();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<UnLockNewMission_pre>() != null, 5));
        Host.Command("click UnLockNewMission_pre.OnClickToPlay", System.IO.TextWriter.Null);
        // Play on the unlock notice loads the Game scene again, this time with LuckyParrot.
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game" && Object.FindObjectOfType<GameConsole_pre>() != null, 20));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<MoneyNotEnoughAd_pre>() != null && Object.FindObjectOfType<MoneyNotEnoughAd_pre>().CollectSuccess.activeSelf, 6));
        Assert.Equal("6,000", Object.FindObjectOfType<MoneyNotEnoughAd_pre>().CollectSuccessTitle.text);
        Assert.Equal(108000, TestGame.Server.Player.Coins);
        Assert.Equal("LuckyParrot", ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.name);
        // The client balance agrees with the server's after the video's payout.
        Assert.Equal(108000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheHomeButtonGoesBackToTheLobby()
    {
        GameConsole_pre console = InGame();
        Spin(console);
        Assert.True(TestGame.WaitFor(() => Idle(console), 10));
        // The back-home handler is on RaceingPanel_pre, not on the console.
        Host.Command("click RaceingPanel_pre.OnClickBackHome", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheReplyParserTakesMissingWinsAsNoneAndGivesSpecialWinsTheirOwnBoxesAfterTheLines()
    {
        GameConsole_pre console = InGame();
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        // A reply without line or special attributes.
        TestGame.Server.SetNextReply("spin", "<root><result icons=\"1,2,3,4,5,6,7,8,1,2,3,4,5,6,7\" win=\"0\" plg=\"98000\" exp=\"2000\" cutexp=\"2000\" /></root>");
        Spin(console);
        Assert.True(TestGame.WaitFor(() => Spins() == 1 && Idle(console), 10));
        Assert.Equal(EM_RewardStyle.noReward, slots.V_RewardStyle);
        Assert.Equal(0, slots.V_WinRuleNum);
        // Index 7 is the eighth listed icon.
        Assert.Equal("8", slots.F_GetIconByIndex(7));

        // A special win is a feature's trigger: its box stands after the line's, and the feature
        // (a later step) takes the spin on from there.
        TestGame.Server.SetNextReply("spin", string.Format(WinningReply, 4000, 3, "3,13,0_5_10", 102000));
        Spin(console);
        // The boxes appear over time, so their sorted line ids are polled for up to ten seconds.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<ShowRewardRuleNew_pre>().Select(box => box.F_GetLineId()).OrderBy(i => i).SequenceEqual(new[] { 1, 3 }), 10));
        Assert.Equal(EM_RewardStyle.goldAndSpecial, slots.V_RewardStyle);
        Assert.Equal(1, slots.V_SpeWinNum);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AReplyThatCannotBeReadEndsTheSpin()
    {
        GameConsole_pre console = InGame();
        // A root with no result element cannot be read.
        TestGame.Server.SetNextReply("spin", "<root></root>");
        Spin(console);
        // The spin still finishes: there is one request, the console goes idle, and no exception
        // is logged.
        Assert.True(TestGame.WaitFor(() => Spins() == 1 && Idle(console), 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheBetWrapsRoundAtBothEndsOfTheList()
    {
        GameConsole_pre console = InGame();
        LevelDB level = ControlMgr.Instance.m_DBMgr.m_LvDB;
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        Host.Command("click GameConsole_pre.OnClickMaxBet", System.IO.TextWriter.Null);
        // Adding beyond the maximum wraps round to the minimum, and subtracting from the minimum
        // wraps to the maximum.
        Host.Command("click GameConsole_pre.OnClickAdd", System.IO.TextWriter.Null);
        Assert.Equal(level.V_MinBet * slots.V_NowMission.OpenRule, slots.V_PlayCost);
        Host.Command("click GameConsole_pre.OnClickMinus", System.IO.TextWriter.Null);
        Assert.Equal(level.V_MaxBet * slots.V_NowMission.OpenRule, slots.V_PlayCost);

        // A machine minimum above every bet of the list is not applied: the bet still steps.
        slots.V_NowMission.MinBet = level.V_MaxBet + 1;
        Host.Command("click GameConsole_pre.OnClickAdd", System.IO.TextWriter.Null);
        Assert.Equal(level.V_MinBet * slots.V_NowMission.OpenRule, slots.V_PlayCost);
    }

    [Fact]
    public void ASpinOfAllTheCoinsIsTakenLocallyAndTheServersBalanceFollows()
    {
        GameConsole_pre console = InGame(p => p.Coins = 2000);
        // The reply's plg of 0 agrees with the local debit of the whole balance.
        TestGame.Server.SetNextReply("spin", "<root><result icons=\"1,2,3,4,5,6,7,8,1,2,3,4,5,6,7\" win=\"0\" line=\"\" special=\"\" plg=\"0\" exp=\"2000\" cutexp=\"2000\" /></root>");
        Spin(console);
        Assert.Equal(0, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        // After the reply the local balance stays 0.
        Assert.True(TestGame.WaitFor(() => Spins() == 1 && ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint == 0, 10));
    }
}

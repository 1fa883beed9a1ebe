/*
 * Tests the lobby quest banners, their alerts and their reward dialogs against a server whose
 * player quests are cut down to the kinds under test. QuestMgr keeps each slot's banners in
 * private lists, which Slot reads through reflection, and shows one banner per slot at a time, in
 * turn. Quest images are stored on disk under names made by the client's CalculateMD5Hash. Reward
 * dialogs open after a spin in a game entered through EnterGame, and SpinFor spins until the
 * wanted dialog appears. The tests then check LevelDB's quest fields, the server's coins and that
 * each claim is paid once.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class QuestTests
{
    /// <summary>
    /// Read fresh on every use, so it follows whichever LevelDB the running game holds.
    /// </summary>
    static LevelDB Lv { get { return ControlMgr.Instance.m_DBMgr.m_LvDB; } }

    /// <summary>
    /// Reads QuestMgr's private QuestList1 or QuestList2 field by name, and returns an empty list
    /// while no QuestMgr exists, so callers can poll before the lobby loads.
    /// </summary>
    static List<GameObject> Slot(int n)
    {
        if (Object.FindObjectOfType<QuestMgr>() == null) return new List<GameObject>();
        return (List<GameObject>)typeof(QuestMgr).GetField("QuestList" + n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType<QuestMgr>());
    }

    /// <summary>
    /// Removes every quest whose kind is not listed; given no kinds, it removes them all.
    /// </summary>
    static void Keep(GameServer.Player p, params string[] kinds)
    {
        p.Quests.RemoveAll(q => !kinds.Contains(q.Kind));
    }

    /// <summary>
    /// Single throws unless the server player has exactly one quest of that kind.
    /// </summary>
    static GameServer.Quest Quest(string kind)
    {
        return TestGame.Server.Player.Quests.Single(q => q.Kind == kind);
    }

    /// <summary>
    /// True once a file exists under quest/ in V_ResPath, named by CalculateMD5Hash of the resource
    /// string.
    /// </summary>
    static bool ImageOnDisk(string resource)
    {
        return File.Exists(Path.Combine(ControlMgr.Instance.m_DBMgr.V_ResPath, "quest/" + ControlMgr.Instance.m_PhoneHelper.CalculateMD5Hash(resource)));
    }

    /// <summary>Spins until the pop-up T opens: the first spin is the tutorial's, after which no pop-up shows.</summary>
    static T SpinFor<T>(GameConsole_pre console) where T : Object
    {
        // Makes at most two spins, and stops as soon as T exists, so a dialog from the first spin
        // means no second spin is made.
        for (int i = 0; i < 2 && Object.FindObjectOfType<T>() == null; i++)
        {
            Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
            console.OnClickSpin();
            console.OnClickSpinRelease();
            // Waits until T opens, or until more than i spins have been posted and the console is
            // idle; no result is asserted here, because a spin that shows nothing simply leads to
            // the next pass.
            TestGame.WaitFor(() => Object.FindObjectOfType<T>() != null || (TestGame.Server.Requests.Count(r => r.Action == "spin") > i && SpinTests.Idle(console)), 12);
        }
        // After the loop, T must appear within three more seconds.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<T>() != null, 3));
        return Object.FindObjectOfType<T>();
    }

    static GameConsole_pre EnterGame()
    {
        // Machine boxes appear after the lobby loads; the one whose mission name is LotusDreams is
        // clicked.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 10));
        Object.FindObjectsOfType<MissionBox_pre>().First(b => b.m_missionInfo.name == "LotusDreams").OnClick();
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 15));
        // The wait lets the machine finish starting before the console is found and used.
        Host.Wait(3);
        return Object.FindObjectOfType<GameConsole_pre>();
    }

    static void NoExceptions()
    {
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void EachKindsBannerWaitsForItsImageGoesToItsSlotAndTheSlotsCycleOneAtATime()
    {
        LobbyTests.InLobby();
        // Waits up to twenty seconds for five banners in slot 1 and three in slot 2; the type
        // names are sorted so the check ignores order.
        Assert.True(TestGame.WaitFor(() => Slot(1).Count == 5 && Slot(2).Count == 3, 20));
        // Slot 1: early access, free-spin and highest-win match-ups, mega wins, the battle; slot 2: spins, VIP, cashback.
        Assert.Equal(new[] { "QuestType_1_pre", "QuestType_Battle_pre", "QuestType_FreeSpinWin_pre", "QuestType_MathUpWin_pre", "QuestType_MegaWin_pre" },
            Slot(1).Select(g => g.GetComponent<ViewBase>().GetType().Name).OrderBy(n => n).ToArray());
        Assert.Equal(new[] { "QuestType_2_pre", "QuestType_CashBack_pre", "QuestType_VIP" },
            Slot(2).Select(g => g.GetComponent<ViewBase>().GetType().Name).OrderBy(n => n).ToArray());
        // Every slot 1 banner is parented under the object named Slot1.
        Assert.All(Slot(1), g => Assert.Equal("Slot1", g.transform.parent.name));
        Assert.True(ImageOnDisk(Lv.QuestInfo_Resource_Battle) && ImageOnDisk(Lv.QuestInfo_Resource_VIP));
        // Each slot shows exactly one banner at a time.
        Assert.Equal(1, Slot(1).Count(g => g.activeSelf));
        Assert.Equal(1, Slot(2).Count(g => g.activeSelf));

        int shown = Slot(1).FindIndex(g => g.activeSelf);
        // m_PassTime1 is private and is set to 9.9; within the one-second wait slot 1 moves on to
        // the next banner, wrapping by (shown + 1) % 5, so index 4 goes to 0.
        typeof(QuestMgr).GetField("m_PassTime1", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Object.FindObjectOfType<QuestMgr>(), 9.9f);
        Host.Wait(1);
        Assert.Equal(1, Slot(1).Count(g => g.activeSelf));
        Assert.True(Slot(1)[(shown + 1) % 5].activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TheEarlyAccessWidgetShowsItsTimeAndUnlockAndItsPlayStartsTheMachineThroughLoading()
    {
        // Only the early-access quest is kept, so its banner is the only one in its slot.
        TestGame.Start(p => Keep(p, "earlyAccess"));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestType_1_pre>() != null, 25));
        QuestType_1_pre w = Object.FindObjectOfType<QuestType_1_pre>();
        Host.Wait(0.5f);
        // A freshly started quest shows a little under a day left, so its countdown text begins
        // "23:59:".
        Assert.StartsWith("23:59:", w.TimeToUnLock.text);
        Assert.Equal("UnLock", w.LockUI.spriteName);
        Assert.True(w.PlayBottom.activeSelf);
        // The same mission id must reach slotsDB.V_NowMission once the Game scene loads.
        Assert.Equal(4101, w.m_missionInfo.Id);

        Host.Command("click QuestType_1_pre.OnClickPlay", TextWriter.Null);
        // Play passes through the Loading scene before Game.
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Loading", 3));
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 15));
        Assert.Equal(4101, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.Id);

        // Back in the lobby, Play starts it again.
        Host.Wait(3);
        // Back home returns to the lobby scene, named "Scence".
        Host.Command("click RaceingPanel_pre.OnClickBackHome", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectOfType<QuestType_1_pre>() != null, 25));
        Host.Wait(0.5f);
        Host.Command("click QuestType_1_pre.OnClickPlay", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Loading", 3));
        NoExceptions();
    }

    [Fact]
    public void TheCountdownWidgetsOpenTheirAlertsAndAtZeroTheQuestIsClearedOnceAndTheListRebuilt()
    {
        // Only the two countdown quests are kept, and both go to slot 2.
        TestGame.Start(p => Keep(p, "doubleVipPoints", "doubleCashBack"));
        Assert.True(TestGame.WaitFor(() => Slot(2).Count == 2, 25));
        Host.Wait(0.2f);
        // The one shown counts down.
        GameObject shown = Slot(2).Single(g => g.activeSelf);
        // Whichever of the two is shown, its countdown begins "23:59:".
        Assert.StartsWith("23:59:", shown.GetComponent<QuestType_VIP>() != null ? shown.GetComponent<QuestType_VIP>().TimeToUnLock.text : shown.GetComponent<QuestType_CashBack_pre>().TimeToUnLock.text);
        Assert.Equal("2", Lv.QuestInfo_Multiple_VIP);

        GameObject vip = Slot(2).Single(g => g.GetComponent<QuestType_VIP>() != null);
        // OnClickPlay is private on QuestType_VIP, so it is invoked through reflection.
        typeof(QuestType_VIP).GetMethod("OnClickPlay", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(vip.GetComponent<QuestType_VIP>(), null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestAlert_VIP_pre>() != null, 3));
        Assert.True(Object.FindObjectOfType<QuestAlert_VIP_pre>().Main.activeSelf);
        Host.Command("click QuestAlert_VIP_pre.OnClickClose", TextWriter.Null);

        // The VIP quest runs out: its banner goes, the list is built again once and then left alone.
        Lv.QuestInfo_LeftTime_VIP = 0;
        Host.Wait(0.3f);
        Assert.Equal(string.Empty, Lv.QuestInfo_Resource_VIP);
        Assert.Single(Slot(2));
        GameObject cashBack = Slot(2)[0];
        Assert.NotNull(cashBack.GetComponent<QuestType_CashBack_pre>());
        Assert.True(cashBack.activeSelf);
        Host.Wait(0.5f);
        // Half a second later the very same object is still there, so the list was not rebuilt
        // again, and the VIP alert did not reopen.
        Assert.Same(cashBack, Slot(2)[0]);
        Assert.True(Object.FindObjectOfType<QuestAlert_VIP_pre>() == null);
        NoExceptions();
    }

    [Fact]
    public void TheSpinAndMegaWinQuestsShowProgressAndAlertsAndTheirRewardDialogsEachCreditOnceAfterASpin()
    {
        TestGame.Start(p =>
        {
            Keep(p, "simpleQuest", "megawinQuest");
            // Both quests start finished (Finish = Target) and marked Paid, so their rewards are
            // due from the first spin.
            foreach (GameServer.Quest q in p.Quests) { q.Finish = q.Target; q.Paid = true; }
        });
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestType_2_pre>() != null && Object.FindObjectOfType<QuestType_MegaWin_pre>() != null, 25));
        Host.Wait(0.2f);
        // The progress labels read Finish/Target: 100/100 and 3/3.
        Assert.Equal("100/100", Object.FindObjectOfType<QuestType_2_pre>().QuestLabel1.text);
        Assert.Equal("3/3", Object.FindObjectOfType<QuestType_MegaWin_pre>().QuestLabel.text);
        Host.Command("click QuestType_2_pre.OnClickIcon2", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestAlert_2_pre>() != null && Object.FindObjectOfType<QuestAlert_2_pre>().Main.activeSelf, 3));
        Host.Command("click QuestAlert_2_pre.OnClickClose", TextWriter.Null);
        Host.Command("click QuestType_MegaWin_pre.OnClickIcon", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestAlert_MegaWin_pre>() != null && Object.FindObjectOfType<QuestAlert_MegaWin_pre>().Main.activeSelf, 3));
        Host.Command("click QuestAlert_MegaWin_pre.OnClickClose", TextWriter.Null);
        // The spin quest's unpaid bonus is held in LevelDB as 20000.
        Assert.Equal(20000, Lv.QuestInfo_Bonus_2);
        GameConsole_pre console = EnterGame();

        // SpinFor returns the first reward dialog; the mega-win dialog follows once it closes.
        QuestBonus_2_pre bonus = SpinFor<QuestBonus_2_pre>(console);
        Assert.Equal("20,000", bonus.BonusLabel.text);
        // EscCloseAlert, sent through the event manager, closes the open dialog.
        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
        // The console counts the reward in once, with its "+" label.
        Assert.True(TestGame.WaitFor(() => console.MoveGoldNum.text == "+20,000", 3));
        // Once credited, the stored bonus drops to 0, so the same reward cannot be credited again.
        Assert.Equal(0, Lv.QuestInfo_Bonus_2);
        // Then the mega-win quest's.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestBonus_MegaWin_pre>() != null, 5));
        Host.Wait(0.3f);
        // The first dialog must be gone before the second's amount, 50,000, is read.
        Assert.True(Object.FindObjectOfType<QuestBonus_2_pre>() == null);
        Assert.Equal("50,000", Object.FindObjectOfType<QuestBonus_MegaWin_pre>().BonusLabel.text);
        Host.Command("click QuestBonus_MegaWin_pre.OnClickClose", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => console.MoveGoldNum.text == "+50,000", 3));
        Assert.Equal(0, Lv.QuestInfo_Bonus_MegaWin);
        NoExceptions();
    }

    [Fact]
    public void AMatchUpWonInPlayHasNoBannerItsDialogCreditsOnceAndTheServerPaysItOnceWhileARunningOnesAlertOpens()
    {
        // The highest-win match-up's rival has 0: the player's first spin (reels seeded to win) beats it.
        GameConsole_pre console = SpinTests.InGame(p =>
        {
            Keep(p, "matchUpHighestFreespin", "matchUpHighestWin");
            p.Quests.Single(q => q.Kind == "matchUpHighestWin").Target = 0;
            // A fixed seed makes the server's reels give the same result on every run.
            p.Random = new System.Random(36);
        });
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // The server marks the match-up won, with status "2" and the spin's win as Finish, while
        // the free-spin match-up stays at "0".
        Assert.True(TestGame.WaitFor(() => Quest("matchUpHighestWin").Status == "2", 5));
        Assert.True(Quest("matchUpHighestWin").Finish > 0);
        Assert.Equal("0", Quest("matchUpHighestFreespin").Status);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        Host.Command("click RaceingPanel_pre.OnClickBackHome", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence", 10));

        // Status "0" runs: a banner whose tap opens the alert; status "2" is won: no banner.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestType_FreeSpinWin_pre>() != null, 25));
        Assert.Equal("0", Lv.QuestInfo_Status_FreeSpinWin);
        Assert.Equal("2", Lv.QuestInfo_Status_MathUpWin);
        Host.Wait(0.2f);
        // Slot 1 then holds only the running free-spin banner.
        Assert.Equal(new[] { "QuestType_FreeSpinWin_pre" }, Slot(1).Select(g => g.GetComponent<ViewBase>().GetType().Name).ToArray());
        Assert.Equal("30,000", Object.FindObjectOfType<QuestType_FreeSpinWin_pre>().BonusLabel.text);
        Host.Command("click QuestType_FreeSpinWin_pre.OnClickIcon", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestAlert_FreeSpinWin_pre>() != null && Object.FindObjectOfType<QuestAlert_FreeSpinWin_pre>().Main.activeSelf, 3));
        Host.Command("click QuestAlert_FreeSpinWin_pre.OnClickClose", TextWriter.Null);
        console = EnterGame();

        long coins = TestGame.Server.Player.Coins;
        SpinFor<QuestBonus_MathUpWin_pre>(console);
        // Server coins are read while the dialog is open and before it closes, so the +40000
        // checked below is the claim alone.
        long server = TestGame.Server.Player.Coins;
        // EscCloseAlert is sent twice, yet the Single check below shows getMHWBonus was posted
        // only once.
        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Player.Coins == server + 40000, 3));
        Assert.True(TestGame.WaitFor(() => console.MoveGoldNum.text == "+40,000", 3));
        Assert.Single(TestGame.Server.Requests, r => r.Action == "getMHWBonus");
        // After the claim the client's status becomes "1" and its stored bonus 0.
        Assert.Equal("1", Lv.QuestInfo_Status_MathUpWin);
        Assert.Equal(0, Lv.QuestInfo_Bonus_MathUpWin);
        // A second claim is refused and pays nothing.
        Assert.False(TestGame.Server.Player.PayQuest("matchUpHighestWin"));
        Assert.Equal(server + 40000, TestGame.Server.Player.Coins);
        Host.Wait(1);
        Assert.True(Object.FindObjectOfType<QuestBonus_MathUpWin_pre>() == null);
        NoExceptions();
    }

    [Fact]
    public void TheBattlesAlertChoosesATeamOnTheServerShowsBothTeamsScoresAndTheTeamsWinsReachItsReward()
    {
        // Only the battle is kept. Its target of 301 is one above the cats' starting 300, so a
        // single seeded win reaches it.
        TestGame.Start(p => { Keep(p, "vsBattle"); p.Quests[0].Target = 301; p.Random = new System.Random(36); });
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestType_Battle_pre>() != null, 25));
        // No team has been chosen yet, so the status is null and the first tap opens the
        // team-choice alert.
        Assert.Null(Lv.QuestInfo_Status_Battle);
        Host.Command("click QuestType_Battle_pre.OnClickIcon", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestAlert1_Battle_pre>() != null && Object.FindObjectOfType<QuestAlert1_Battle_pre>().Main.activeSelf, 3));
        // Team B posts chooseVsTeam with teamId "1" and activityId "8"; afterwards both client and
        // server record team "1", and the client's status becomes "1".
        Host.Command("click QuestAlert1_Battle_pre.OnClickTeamB", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Lv.QuestInfo_Team_Battle == "1", 3));
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "chooseVsTeam" && r.Get("teamId") == "1" && r.Get("activityId") == "8");
        Assert.Equal("1", Quest("vsBattle").Team);
        Assert.Equal("1", Lv.QuestInfo_Status_Battle);

        Host.Command("click QuestType_Battle_pre.OnClickIcon", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuestAlert2_Battle_pre>() != null && Object.FindObjectOfType<QuestAlert2_Battle_pre>().Main.activeSelf, 3));
        QuestAlert2_Battle_pre scores = Object.FindObjectOfType<QuestAlert2_Battle_pre>();
        // The score alert shows the dogs (team A) at 1,200 and the cats at 300, and marks only the
        // cats, the player's team.
        Assert.Equal("1,200", scores.DogTeamLabel.text);
        Assert.Equal("300", scores.CatTeamLabel.text);
        Assert.True(scores.CatTeam.activeSelf);
        Assert.False(scores.DogTeam.activeSelf);
        // The team is chosen once.
        Lv.F_ChooseVsTeamBattle("0");
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "chooseVsTeam") == 2, 3));
        Assert.Equal("1", Quest("vsBattle").Team);
        Host.Command("click QuestAlert2_Battle_pre.OnClickClose", TextWriter.Null);

        // The player's win (reels seeded to win) goes to the cats' score; reaching the battle's target (here 301) makes
        // its reward due.
        GameConsole_pre console = EnterGame();
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // Paid turns true once the cats' score passes 300, while the dogs' 1,200 is unchanged.
        Assert.True(TestGame.WaitFor(() => Quest("vsBattle").Paid, 5));
        Assert.True(Quest("vsBattle").TeamB > 300);
        Assert.Equal(1200, Quest("vsBattle").TeamA);
        NoExceptions();
    }

    [Fact]
    public void TheBattlesRewardDialogShowsTheLosingSideAndItsCollectCreditsOnceAndClaimsOnTheServer()
    {
        // With team "1" chosen and Paid set at login, the 60000 reward is due straight away.
        GameConsole_pre console = SpinTests.InGame(p => { Keep(p, "vsBattle"); Quest("vsBattle").Team = "1"; Quest("vsBattle").Paid = true; });
        Assert.Equal(60000, Lv.QuestInfo_Bonus_Battle);
        // Waits for the battle image to reach disk before spinning.
        Assert.True(TestGame.WaitFor(() => ImageOnDisk(Lv.QuestInfo_Resource_Battle), 15));
        QuestBonus_Battle_pre bonus = SpinFor<QuestBonus_Battle_pre>(console);
        Assert.True(bonus.Main.activeSelf);
        Assert.Equal("60,000", bonus.BonusLabel.text);
        // Team A (the dogs, "0") leads 1,200 to 300; the player is on the cats ("1").
        Assert.True(bonus.CatTeam.activeSelf);
        // The cats trail 300 to 1,200, so the losing-side view is shown and the winning one is
        // hidden.
        Assert.True(bonus.LoseTeam.activeSelf);
        Assert.False(bonus.WinTeam.activeSelf);
        long server = TestGame.Server.Player.Coins;
        Host.Command("click QuestBonus_Battle_pre.OnClickCollect", TextWriter.Null);
        // Collect credits 60000 on the server and shows "+60,000" on the console; the client then
        // clears the status to null and the bonus to 0.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Player.Coins == server + 60000, 3));
        Assert.True(TestGame.WaitFor(() => console.MoveGoldNum.text == "+60,000", 3));
        Assert.Null(Lv.QuestInfo_Status_Battle);
        Assert.Equal(0, Lv.QuestInfo_Bonus_Battle);
        // A second payment on the server is refused, and one more second passes with getVBBonus
        // still posted only once.
        Assert.False(TestGame.Server.Player.PayQuest("vsBattle"));
        Host.Wait(1);
        Assert.Single(TestGame.Server.Requests, r => r.Action == "getVBBonus");
        NoExceptions();
    }
}

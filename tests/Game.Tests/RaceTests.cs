/*
 * Drives the tournament race screens from start to finish against the test server. InRace logs in,
 * opens the tournament tab and enters LotusDreams, then waits until the race panel has settled on
 * either its race part or its no-race part. Each test then shapes the server's player or queues
 * raw replies with SetNextReply. It triggers RaceDB's fetches directly (F_GetRaceInfo for
 * standings, F_GetRaceOpen for the end check, SettingDB's F_GetSelfLog for history) rather than
 * waiting for timers, and checks both RaceDB's parsed state and what the panels show. Every test
 * ends by asserting that Engine recorded no exceptions, printing them all if it did.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Mirrors a tap with OnClickSpin then OnClickSpinRelease, in that order; callers wait on
    /// SpinTests.Idle afterwards before reading any results.
    /// </summary>
    static void Spin(GameConsole_pre console)
    {
        console.OnClickSpin();
        console.OnClickSpinRelease();
    }

    /// <summary>
    /// Reads through ControlMgr on every access instead of caching, so it follows whichever RaceDB
    /// is current after scene loads.
    /// </summary>
    static RaceDB Race { get { return ControlMgr.Instance.m_DBMgr.m_RaceDB; } }

    /// <summary>Logs in, opens the tournament tab and enters LotusDreams there (1101), where the race runs.</summary>
    public static GameConsole_pre InRace(System.Action<GameServer.Player> setup = null, System.Action inLobby = null)
    {
        // setup goes to TestGame.Start to shape the server's player, while inLobby runs only once
        // the lobby has settled, so a client flag set there is already in place when the tab is
        // opened.
        TestGame.Start(setup);
        // The WaitFor results here are not asserted, so if it times out, the failure shows up at
        // the First lookup below, which throws when no LotusDreams box is listed.
        TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15);
        Host.Wait(2);
        if (inLobby != null) inLobby();
        // The tab is clicked by handler name through Host.Command, but the mission box is clicked
        // directly on the object found by its mission name.
        Host.Command("click ScencePanelController_pre.OnClickTour", System.IO.TextWriter.Null);
        Object.FindObjectsOfType<MissionBox_pre>().First(b => b.m_missionInfo.name == "LotusDreams").OnClick();
        TestGame.WaitFor(() => Application.loadedLevelName == "Game" && Object.FindObjectOfType<GameConsole_pre>() != null, 15);
        // The race panel's race and no-race parts both show until spinr's reply picks one.
        TestGame.WaitFor(() => Object.FindObjectOfType<RaceingPanel_pre>().raceObj.activeSelf != Object.FindObjectOfType<RaceingPanel_pre>().NoRaceHomeBtn.activeSelf, 5);
        // The wait above compares the two flags with !=, so it accepts either outcome; this lets
        // one helper serve tests both with and without a running race, and callers then check
        // raceObj themselves.
        return Object.FindObjectOfType<GameConsole_pre>();
    }

    [Fact]
    public void TheRacePanelShowsThePoolTimeAndThePlayersAroundAndASpinMovesThePlayerUp()
    {
        // Gives one seeded rival only 100 points, so that a single winning spin is enough for the
        // player to climb past it.
        GameConsole_pre console = InRace(p => p.Tournament.Rivals[2].Points = 100);
        RaceingPanel_pre panel = Object.FindObjectOfType<RaceingPanel_pre>();
        Assert.True(panel.raceObj.activeSelf);
        Assert.False(panel.NoRaceHomeBtn.activeSelf);
        Assert.Equal("1000000", panel.NoFBLogin.GameRewardPool.text);
        Assert.Equal("TOP 3 WIN", panel.NoFBLogin.GameRewardNum.text);
        // The pattern pins only the hour to 10 or 11, so the countdown can tick during the test
        // without breaking it.
        Assert.Matches(@"^1[01]:\d\d:\d\d$", panel.NoFBLogin.GameEndTime.text);
        RaceStartRacePanel_pre rows = panel.StartRacePanel;
        Assert.Equal("4", rows.Lab_RaceNum.text);
        // Ben (2nd), Cleo (3rd, a Facebook picture) and the player, last with no points yet.
        Assert.Equal("2", rows.PlayerInfo_1.RankNum.text);
        // Scores are shown after dividing by 100 and grouping thousands (compare the player's row
        // below), not as raw server points.
        Assert.Equal("3,000", rows.PlayerInfo_1.ScoreNum.text);
        Assert.Equal("300K", rows.PlayerInfo_1.ReawrdLab.text);
        // A rival with no picture gets the NotFBHead placeholder; the next row instead uses a
        // sprite named after that rival's picture id.
        Assert.Equal("NotFBHead", rows.PlayerInfo_1.HeadIcon.spriteName);
        Assert.Equal("10003", rows.PlayerInfo_2.HeadIcon.spriteName);
        // The player's own row has the self marker, the rank-to-win label and the MyBg background,
        // but no reward object while it sits in an unpaid place.
        Assert.True(rows.PlayerInfo_3.SelfImg.activeSelf);
        Assert.True(rows.PlayerInfo_3.WinToRank.enabled);
        Assert.False(rows.PlayerInfo_3.RewardObj.activeSelf);
        Assert.Equal("MyBg", rows.PlayerInfo_3.BackImg.spriteName);

        // A winning spin scores its win; the next refresh (the panel's 20 s tick) moves the player past Cleo.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,5,2,3,5,4,6,5,7,8,1,2,3,4,6";
        Spin(console);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        // Only a lower bound is checked, because the points depend on the size of the win.
        long points = TestGame.Server.Player.Tournament.Points;
        Assert.True(points > 100, "points " + points);
        // Fetches the standings at once instead of waiting for the panel's periodic refresh.
        Race.F_GetRaceInfo();
        // Rows are rebound to the new order, so the self marker moving to the middle row signals
        // that the refresh has landed.
        Assert.True(TestGame.WaitFor(() => rows.PlayerInfo_2.SelfImg.activeSelf, 5));
        Assert.Equal("3", rows.PlayerInfo_2.RankNum.text);
        // For example, 12,345 points would show as "123".
        Assert.Equal((points / 100).ToString("n0"), rows.PlayerInfo_2.ScoreNum.text);
        Assert.Equal("100K", rows.PlayerInfo_2.ReawrdLab.text);
        Assert.True(rows.PlayerInfo_2.RewardObj.activeSelf);
        // Reaching a paid place lights the reward object and adds a RaceEff child under that row.
        Assert.NotNull(rows.PlayerInfo_2.transform.Find("RaceEff"));
        Assert.Equal("4", rows.PlayerInfo_3.RankNum.text);
        Assert.False(rows.PlayerInfo_3.SelfImg.activeSelf);
        Assert.Equal(3, Race.V_RaceRankNum);
        // The standings request carries the race machine's sid, 1101.
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "tournament" && r.Get("sid") == "1101");
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void AGuestOutsideARaceIsAskedToSignIn()
    {
        // A guest in the plain LotusDreams: no race there, the no-race panel with its login prompt.
        GameConsole_pre console = SpinTests.InGame();
        RaceingPanel_pre panel = Object.FindObjectOfType<RaceingPanel_pre>();
        Assert.True(TestGame.WaitFor(() => !panel.raceObj.activeSelf, 5));
        Assert.False(Race.V_IsOpenRace);
        Assert.True(panel.NoRaceHomeBtn.activeSelf);
        Assert.False(panel.NoFBLogin.gameObject.activeSelf);
        RaceNoRacePanel_pre noRace = Object.FindObjectOfType<RaceNoRacePanel_pre>();
        Assert.True(noRace.NotLoginPanel.activeSelf);
        Assert.False(noRace.IsLoginPanel.activeSelf);
        // Clears the Facebook stub's call log so that only the login click below is counted.
        Facebook.Unity.FB.Calls.Clear();
        Host.Command("click RaceNoRacePanel_pre.OnClickFBLogin", System.IO.TextWriter.Null);
        Assert.Contains(Facebook.Unity.FB.Calls, c => c.Method == "LogInWithReadPermissions");

        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void WithNoRaceRunningASignedInPlayerGetsTheNoRacePanel()
    {
        // Signed in (the flag the Facebook sign-in leaves), in the tournament tab while no race runs.
        GameConsole_pre console = InRace(p => p.Tournament.Open = false, () => ControlMgr.Instance.m_DBMgr.m_LvDB.V_IsFbLogin = true);
        RaceingPanel_pre panel = Object.FindObjectOfType<RaceingPanel_pre>();
        Assert.False(panel.raceObj.activeSelf);
        // This spinr request is the one whose reply picks which part of the panel shows.
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "spinr" && r.Get("sid") == "1101");
        Assert.False(Race.V_IsOpenRace);
        Assert.True(panel.NoRaceHomeBtn.activeSelf);
        Assert.False(panel.NoFBLogin.gameObject.activeSelf);
        RaceNoRacePanel_pre noRace = Object.FindObjectOfType<RaceNoRacePanel_pre>();
        // With the sign-in flag set, the signed-in part of the no-race panel shows instead of the
        // login prompt.
        Assert.True(noRace.IsLoginPanel.activeSelf);
        Assert.False(noRace.NotLoginPanel.activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    static RaceRankBox_pre[] RankRows(RaceMorePanel_pre more)
    {
        // Passes true so that hidden rows are returned too; the tests compare these arrays by
        // reference to prove rows are reused rather than rebuilt.
        return more.RankInfo.ListRoot.GetComponentsInChildren<RaceRankBox_pre>(true);
    }

    [Fact]
    public void TheMorePanelShowsOneTabAtATimeAndItsRankListFollowsTheServersKeepingItsRows()
    {
        GameConsole_pre console = InRace();
        RaceingPanel_pre panel = Object.FindObjectOfType<RaceingPanel_pre>();
        RaceMorePanel_pre more = panel.MorePanelControl;
        Host.Command("click RaceingPanel_pre.OnClickMore", System.IO.TextWriter.Null);
        Host.Command("click RaceMorePanel_pre.OnClickRank", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => more.RankInfo.gameObject.activeSelf, 5));
        Assert.False(more.RewardInfo.gameObject.activeSelf);
        Assert.False(more.HistoryInfo.gameObject.activeSelf);
        // The rank button's font image is disabled while its tab is selected and enabled again
        // when another tab shows.
        Assert.False(more.Img_RankBtnFont.enabled);
        RaceRankBox_pre[] rows = RankRows(more);
        Assert.Equal(new[] { "Anna", "Ben", "Cleo" }, rows.Select(r => r.NickName.text));
        Assert.Equal(new[] { "1", "2", "3" }, rows.Select(r => r.RankNum.text));

        Host.Command("click RaceMorePanel_pre.OnClickReward", System.IO.TextWriter.Null);
        Assert.True(more.RewardInfo.gameObject.activeSelf);
        Assert.False(more.RankInfo.gameObject.activeSelf);
        Assert.True(more.Img_RankBtnFont.enabled);
        // One reward row is shown per paid place, listed in rank order.
        Assert.Equal(new[] { "500K", "300K", "100K" }, more.RewardInfo.ListRoot.GetComponentsInChildren<RaceRewardBox_pre>().Select(r => r.rewardNum.text));
        Assert.Equal("LotusDreams", more.RewardInfo.RaceLevel.text);

        Host.Command("click RaceMorePanel_pre.OnClickHistory", System.IO.TextWriter.Null);
        Assert.True(more.HistoryInfo.gameObject.activeSelf);
        Assert.False(more.RewardInfo.gameObject.activeSelf);
        // The no-win tip shows while the history list is empty.
        Assert.True(more.HistoryInfo.NoWinTip.enabled);
        // The history (the player's statistics, getPlayerWins) of two paid races; one, then two again on the same rows.
        System.Func<RaceScenceHistoryBox_pre[]> history = () => more.HistoryInfo.ListRoot.GetComponentsInChildren<RaceScenceHistoryBox_pre>(true);
        // Each history entry is a comma-separated line; the tests read its mission name (second
        // field) and reward (fourth field).
        TestGame.Server.Player.Tournament.History.AddRange(new[] { "1,LotusDreams,2,300K,2026-12-01", "2,LuckyParrot,1,500K,2026-12-08" });
        ControlMgr.Instance.m_DBMgr.m_SettingDB.F_GetSelfLog();
        Assert.True(TestGame.WaitFor(() => ControlMgr.Instance.m_DBMgr.m_SettingDB.V_GetScenceHistoryNum == 2, 5));
        // Switches to another tab and back so the history tab is redrawn from the freshly fetched
        // log.
        Host.Command("click RaceMorePanel_pre.OnClickReward", System.IO.TextWriter.Null);
        Host.Command("click RaceMorePanel_pre.OnClickHistory", System.IO.TextWriter.Null);
        Host.Wait(0.1f);
        Assert.False(more.HistoryInfo.NoWinTip.enabled);
        Assert.Equal(new[] { "LotusDreams", "LuckyParrot" }, history().Select(h => h.MissionName.text));
        // The reward field gets a "Reward: " prefix on its row.
        Assert.Equal("Reward: 500K", history()[1].RewardNum.text);
        TestGame.Server.Player.Tournament.History.RemoveAt(1);
        ControlMgr.Instance.m_DBMgr.m_SettingDB.F_GetSelfLog();
        Assert.True(TestGame.WaitFor(() => ControlMgr.Instance.m_DBMgr.m_SettingDB.V_GetScenceHistoryNum == 1, 5));
        Host.Command("click RaceMorePanel_pre.OnClickReward", System.IO.TextWriter.Null);
        Host.Command("click RaceMorePanel_pre.OnClickHistory", System.IO.TextWriter.Null);
        // With one entry fewer, the second row is kept but hidden rather than destroyed.
        Assert.Equal(new[] { true, false }, history().Select(h => h.gameObject.activeSelf));
        TestGame.Server.Player.Tournament.History.Add("2,LuckyParrot,1,500K,2026-12-08");
        ControlMgr.Instance.m_DBMgr.m_SettingDB.F_GetSelfLog();
        Assert.True(TestGame.WaitFor(() => ControlMgr.Instance.m_DBMgr.m_SettingDB.V_GetScenceHistoryNum == 2, 5));
        Host.Command("click RaceMorePanel_pre.OnClickReward", System.IO.TextWriter.Null);
        Host.Command("click RaceMorePanel_pre.OnClickHistory", System.IO.TextWriter.Null);
        // Adding the entry back shows that same hidden row again.
        Assert.Equal(new[] { true, true }, history().Select(h => h.gameObject.activeSelf));

        // Two paid places: the third row hides.
        TestGame.Server.Player.Tournament.Rewards.RemoveAt(2);
        Race.F_GetRaceInfo();
        Assert.True(TestGame.WaitFor(() => Race.V_GetReawardNum == 2, 5));
        Host.Command("click RaceMorePanel_pre.OnClickRank", System.IO.TextWriter.Null);
        Assert.Equal(rows, RankRows(more));
        // The rank list shows one row per paid place, so dropping to two places hides the third
        // row while keeping the same three objects.
        Assert.Equal(new[] { true, true, false }, rows.Select(r => r.gameObject.activeSelf));

        // A fifth player, no points yet, and four paid places: the hidden row shows again and one is added.
        TestGame.Server.Player.Tournament.Rivals.Add(new GameServer.Tournament.Rival { Name = "Dan", UserId = "200004", Points = 0 });
        // Four paid places now, with five players in the race.
        TestGame.Server.Player.Tournament.Rewards.AddRange(new long[] { 100000, 50000 });
        Race.F_GetRaceInfo();
        Assert.True(TestGame.WaitFor(() => Race.V_GetReawardNum == 4, 5));
        Host.Command("click RaceMorePanel_pre.OnClickReward", System.IO.TextWriter.Null);
        Host.Command("click RaceMorePanel_pre.OnClickRank", System.IO.TextWriter.Null);
        RaceRankBox_pre[] grown = RankRows(more);
        // The existing three rows are kept in place and a fourth is added after them.
        Assert.Equal(rows, grown.Take(3));
        Assert.Equal(new[] { "Anna", "Ben", "Cleo", "Dan" }, grown.Select(r => r.NickName.text));
        Assert.All(grown, r => Assert.True(r.gameObject.activeSelf));
        // A rival with no points shows a score of "0".
        Assert.Equal("0", grown[3].ScoreNum.text);

        // Two paid places again, then three: the third row, hidden between, shows again.
        TestGame.Server.Player.Tournament.Rewards.RemoveRange(2, 2);
        Race.F_GetRaceInfo();
        Assert.True(TestGame.WaitFor(() => Race.V_GetReawardNum == 2, 5));
        Host.Command("click RaceMorePanel_pre.OnClickReward", System.IO.TextWriter.Null);
        Host.Command("click RaceMorePanel_pre.OnClickRank", System.IO.TextWriter.Null);
        TestGame.Server.Player.Tournament.Rewards.Add(100000);
        Race.F_GetRaceInfo();
        Assert.True(TestGame.WaitFor(() => Race.V_GetReawardNum == 3, 5));
        Host.Command("click RaceMorePanel_pre.OnClickReward", System.IO.TextWriter.Null);
        Host.Command("click RaceMorePanel_pre.OnClickRank", System.IO.TextWriter.Null);
        // Going from four to two and then to three paid places shows the third row again, while
        // the fourth stays hidden.
        Assert.Equal(new[] { true, true, true, false }, grown.Select(r => r.gameObject.activeSelf));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheRacesEndShowsTheRankAndRewardAndCreditsItAndLeavingARaceAsksFirst()
    {
        // A spin reaches level 2, whose reply's share bonus the race's result offers.
        GameConsole_pre console = InRace(p => { p.Tournament.Points = 700000; p.Exp = p.ExpAtLevel(2) - 1000; });
        Spin(console);
        // The level-up pop-up has to be closed before the console goes idle.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<PlayerLevelUpNew_pre>() != null, 10));
        Host.Command("click PlayerLevelUpNew_pre.OnClickclose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        // First place in a running race: the home button warns of leaving a paid rank.
        Host.Command("click RaceingPanel_pre.OnClickBackHome", System.IO.TextWriter.Null);
        GoOutRank_pre goOut = Object.FindObjectOfType<GoOutRank_pre>();
        Assert.NotNull(goOut);
        // A short wait lets the pop-up fill its labels before they are read.
        Host.Wait(0.1f);
        Assert.Equal("1", goOut.rankNum.text);
        Assert.Equal("500,000", goOut.winNum.text);
        // Choosing to play keeps the player in the game scene.
        Host.Command("click GoOutRank_pre.OnClickPlay", System.IO.TextWriter.Null);
        Host.Wait(0.1f);
        Assert.Null(Object.FindObjectOfType<GoOutRank_pre>());
        Assert.Equal("Game", Application.loadedLevelName);

        // The race's time is up: the panel's check (istournament) ends it on the server, which credits first place,
        // and brings the result.
        long coins = TestGame.Server.Player.Coins;
        // Setting the end time to now makes the next istournament check find the race over.
        TestGame.Server.Player.Tournament.EndsAt = System.DateTime.Now;
        Race.F_GetRaceOpen();
        Assert.True(TestGame.WaitFor(() => Race.V_GetRaceEndInfo != null, 5));
        // The server credits first place at this check, before any pop-up is collected.
        Assert.Equal(coins + 500000, TestGame.Server.Player.Coins);
        // Fetches the standings again so that a new race is in place for the back-key check at the
        // end.
        Race.F_GetRaceInfo();
        // The next spin's end opens the result.
        Spin(console);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<EndHasBonus_pre>() != null, 15));
        EndHasBonus_pre end = Object.FindObjectOfType<EndHasBonus_pre>();
        Host.Wait(0.1f);
        Assert.Equal("1", end.rankNum.text);
        Assert.Equal("500,000", end.WinNum.text);
        Assert.Equal("500,000", end.AllBonus.text);
        // The share label carries the 10,000 share bonus taken from the level-up reply.
        Assert.Contains("10,000", end.ShareLab.text);
        Assert.True(end.First.activeSelf);
        Assert.Equal("Anna", end.ListRootBonus.GetComponentsInChildren<EndRankInfo_pre>()[1].NickName.text);
        // Unticked, "share my result" does not ask for a sign-in; collecting counts the reward on and closes.
        Host.Command("click EndHasBonus_pre.OnClickOther", System.IO.TextWriter.Null);
        Assert.False(end.ShareObj.enabled);
        // Parses the shown balance without its "$" and with thousands separators, using the
        // invariant culture so the parse does not depend on the machine's locale.
        System.Func<long> shownCoins = () => long.Parse(console.GoldNum.text.TrimStart('$'), System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
        // most keeps the highest balance seen while the reward counts on, so any second credit
        // would push it past the expected sum.
        long most = shownCoins(), before = most;
        Host.Command("click EndHasBonus_pre.OnClickShowBonus", System.IO.TextWriter.Null);
        // The back key while the reward counts on collects nothing more: it is counted on once.
        Input.KeysDown.Add(KeyCode.Escape);
        Host.Wait(0.05f);
        Input.KeysDown.Remove(KeyCode.Escape);
        Assert.True(TestGame.WaitFor(() =>
        {
            most = System.Math.Max(most, shownCoins());
            return Object.FindObjectOfType<EndHasBonus_pre>() == null;
        }, 6));
        // The peak must equal the old balance plus exactly 500,000, which proves the reward was
        // counted on only once.
        Assert.Equal(before + 500000, most);
        // Closing the result clears the queued end info.
        Assert.Null(Race.V_GetRaceEndInfo);
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 10));
        // The client's stored balance has to match the server's after the count.
        Assert.Equal(TestGame.Server.Player.Coins, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 8), console.GoldNum.text);

        // Out of the paid ranks of the new race, the back key asks before going to the lobby.
        Input.KeysDown.Add(KeyCode.Escape);
        Host.Wait(0.05f);
        Input.KeysDown.Remove(KeyCode.Escape);
        Assert.NotNull(Object.FindObjectOfType<BackToLobby_pre>());
        Assert.Equal("Game", Application.loadedLevelName);
        Host.Command("click BackToLobby_pre.OnClickYes", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence", 10));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    /// <summary>
    /// Counts the requests the server has received for one action.
    /// </summary>
    static int Posts(string action) { return TestGame.Server.Requests.Count(r => r.Action == action); }

    [Fact]
    public void TheRaceInfoReplyIsReadByItsRootAndAnEmptyOneAsksAgain()
    {
        GameConsole_pre console = InRace();
        RaceingPanel_pre panel = Object.FindObjectOfType<RaceingPanel_pre>();
        // An empty reply during a race asks again.
        int asked = Posts("tournament");
        TestGame.Server.SetNextReply("tournament", "<root></root>");
        Race.F_GetRaceInfo();
        // An empty root makes the client ask again, so the count grows by two: the request itself
        // plus the retry.
        Assert.True(TestGame.WaitFor(() => Posts("tournament") == asked + 2, 5));

        // Old six-field rows get no avatar; the vip bonus goes on every row; winners are keyed by their rank.
        TestGame.Server.SetNextReply("tournament", "<result tid=\"7\" times=\"600\" time=\"300\" players=\"2\" pool=\"5000\" vipbonus=\"2\" "
            + "rank=\"0,1,900,Ann,200001,1|0,2,100,Guest,100001,0\" winplayers=\"0,1,900,1.5M,Ann,200001,1\" history=\"1,LotusDreams,2,5K,today\" range=\"R\" />");
        Race.F_GetRaceInfo();
        // Waiting on the race id, taken from tid, shows the reply has been parsed.
        Assert.True(TestGame.WaitFor(() => Race.V_GetRaceInfo.m_RaceId == "7", 5));
        Host.Wait(0.1f);
        // times becomes the race length.
        Assert.Equal(600, Race.V_GetRaceInfo.m_raceLenth);
        Assert.Equal("5000", panel.NoFBLogin.GameRewardPool.text);
        Assert.Equal("0", Race.F_GetNearRankInfoByIndex(0).avatar);
        Assert.Equal(2, Race.F_GetNearRankInfoByIndex(1).Multiply);
        // The player's own entry is the second rank row, so its index is 1 and its panel row shows
        // rank 2.
        Assert.Equal(1, Race.F_GetSelfRankIndex());
        Assert.Equal("1.5M", Race.F_GetAllRankInfoByIndex(0).reward);
        Assert.Equal("LotusDreams", Race.F_GetHistoryByIndex(0).missionName);
        Assert.Equal("R", Race.V_RaceLevel);
        Assert.Equal("2", panel.StartRacePanel.PlayerInfo_2.RankNum.text);

        // A finished race's result (win) is queued; tid 0 closes the race panel.
        TestGame.Server.SetNextReply("tournament", "<win rank=\"2\" score=\"100\" bonus=\"300000\" level=\"LotusDreams\" vipbonus=\"1000\" plg=\"4321\" "
            + "topRank=\"0,1,900,500K,Ann,200001,1|0,2,100,300K,Guest,100001,0\" />");
        Race.F_GetRaceInfo();
        Assert.True(TestGame.WaitFor(() => Race.V_GetRaceEndInfo != null, 5));
        // vipbonus becomes VipMore; each topRank row counts toward the rank reward number, and plg
        // sets the client's balance.
        Assert.Equal(2, Race.V_GetRaceEndInfo.Rank);
        Assert.Equal("1000", Race.V_GetRaceEndInfo.VipMore);
        Assert.Equal(2, Race.V_GetRankRewardNum);
        Assert.Equal(4321, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        // A tid of 0 turns the race off and switches the panel back to its no-race part.
        TestGame.Server.SetNextReply("tournament", "<result tid=\"0\" />");
        Race.F_GetRaceInfo();
        Assert.True(TestGame.WaitFor(() => !Race.V_IsOpenRace, 5));
        Assert.False(panel.raceObj.activeSelf);
        Assert.True(panel.NoRaceHomeBtn.activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void FinishedRacesQueueInOrderAndAnUnpaidOneOnlyWhenThePlayerAskedForItsResult()
    {
        GameConsole_pre console = InRace();
        // The same topRank attribute is reused across replies so that only the other fields differ
        // between them.
        const string top = "topRank=\"0,1,900,500K,Ann,200001,1\"";
        // Unpaid and not asked for: dropped; no topRank: dropped too.
        TestGame.Server.SetNextReply("istournament", "<result isopen=\"1\" level=\"LotusDreams\" " + top + " />");
        // The two queued replies are used by the next two F_GetRaceOpen calls in order.
        TestGame.Server.SetNextReply("istournament", "<result isopen=\"1\" rank=\"3\" score=\"5\" bonus=\"100000\" level=\"LotusDreams\" vipbonus=\"0\" plg=\"1\" />");
        Race.F_GetRaceOpen();
        Race.F_GetRaceOpen();
        // plg="1" from the second reply shows both replies were handled, yet neither of them was
        // queued.
        Assert.True(TestGame.WaitFor(() => ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint == 1, 5));
        Assert.Null(Race.V_GetRaceEndInfo);

        // The race end's "send my result" tick asks for it, and a new tick shows it kept.
        RaceEndMove_pre tick = Object.FindObjectOfType<RaceEndMove_pre>();
        // The send tick starts off, and clicking it sets RaceDB's flag.
        Assert.False(tick.YesSellect.enabled);
        Host.Command("click RaceEndMove_pre.OnClickSend", System.IO.TextWriter.Null);
        Assert.True(Race.V_IfSendMeResule);
        // A fresh copy of the tick, after one short wait, shows it reads RaceDB's flag rather than
        // its own state.
        RaceEndMove_pre again = Object.Instantiate(tick.gameObject).GetComponent<RaceEndMove_pre>();
        Host.Wait(0.05f);
        Assert.True(again.YesSellect.enabled);

        TestGame.Server.SetNextReply("istournament", "<result isopen=\"1\" level=\"LotusDreams\" " + top + " />");
        TestGame.Server.SetNextReply("istournament", "<result isopen=\"1\" rank=\"1\" score=\"900\" bonus=\"500000\" level=\"LotusDreams\" vipbonus=\"0\" plg=\"7\" " + top + " />");
        Race.F_GetRaceOpen();
        // With the flag set, the rank-only result is queued this time.
        Assert.True(TestGame.WaitFor(() => Race.V_GetRaceEndInfo != null, 5));
        Race.F_GetRaceOpen();
        // plg="7" shows the paid reply has been handled as well.
        Assert.True(TestGame.WaitFor(() => ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint == 7, 5));
        // The rank-only result first, then the paid one.
        Assert.True(Race.V_isOnlyRank);
        Assert.True(Race.V_HasRankBonus());
        // The single topRank row gives one rank reward.
        Assert.Equal(1, Race.V_GetRankRewardNum);
        // DeleteOneRace removes the head of the queue, revealing the paid result behind it with
        // rank 1 and its reward.
        Race.DeleteOneRace();
        Assert.False(Race.V_isOnlyRank);
        Assert.Equal(1, Race.V_GetRaceEndInfo.Rank);
        Assert.Equal("500000", Race.V_GetRaceEndInfo.Reward);
        Race.DeleteOneRace();
        // Removing the last result leaves no end info and no rank bonus.
        Assert.Null(Race.V_GetRaceEndInfo);
        Assert.False(Race.V_HasRankBonus());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

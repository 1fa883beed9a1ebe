/*
 * Checks the lobby scene against the test server. InLobby starts the game and waits for the
 * "Scence" level with its machine tiles, and every test here begins with it, including
 * MachineListTests. The tests press UI handlers through Host.Command click strings and move time
 * on with Engine.Run or Host.Wait. They then compare tile names, labels, MissionDB fields and the
 * server's recorded requests. MachineListTests fetches the lobby XML directly, edits it, and feeds
 * it to MissionDB.SlotsInfo_CallBack to check how it is parsed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>Logs in from the start and waits in the lobby until its data is in.</summary>
    public static void InLobby()
    {
        TestGame.Start();
        // Both conditions are needed: the level name alone can match before any MissionBox_pre
        // tiles exist. The limit here is 15.
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
        // Lets two more seconds pass before the caller's checks start.
        Host.Wait(2);
    }

    static string[] Tiles()
    {
        // The assertions compare whole arrays, so these tests rely on the order in which
        // FindObjectsOfType returns the tiles.
        return Object.FindObjectsOfType<MissionBox_pre>().Select(b => b.m_missionInfo.name).ToArray();
    }

    [Fact]
    public void TheLobbyListsEachTabsMachinesAndALockedMachineShowsItsLevel()
    {
        InLobby();
        string[] regular = Tiles();
        // The default tab shows every machine, and later tab switches are measured against this
        // array's length.
        Assert.Equal(new[] { "LotusDreams", "LuckyParrot", "JungleWild", "PolarMagic", "ThunderRidge", "WaveRider", "GoldenCrown", "FairyGlen", "ClockTower", "TeddyTown", "BisonPlains", "TwinFeathers", "MistyTrail", "GemCavern", "MagicWand", "RoseGarden", "NightCastle", "TwinCrowns", "OnceUponGold", "IconVault", "SerpentIsle", "EchoSpins", "PhoenixPeak", "BirdsOfPrey", "Hopscotch", "CompassRose", "RankAndFile", "JadeFlight", "GemFlight", "BellTower", "StarMane", "BannerBay", "StandingStones", "DynamiteGulch", "WolfHollow", "StampedeRun", "MirrorReels", "PaintedMesa", "CopperCreek", "VeiledIdol", "ArcherHill", "GrandOrbit", "CoinSquares", "StandingIdols", "TileHall", "GrandFaces", "PoolGems", "DoubleDeck", "HighCard", "MatchedPair", "TreasureDig", "StackedOdds", "TridentDeep", "MinersRidge", "LuckyWheels" }, regular);
        // Single throws unless exactly one PolarMagic tile exists.
        MissionBox_pre locked = Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == "PolarMagic");
        Assert.True(locked.LockObj.activeInHierarchy);
        Assert.Equal("LV5", locked.UnLockInfo.text);
        // The first tile, LotusDreams, has no lock, in contrast to PolarMagic.
        Assert.False(Object.FindObjectsOfType<MissionBox_pre>().First().LockObj.activeInHierarchy);

        // TextWriter.Null discards the command's output. Each tab handler replaces the tiles in
        // place.
        Host.Command("click ScencePanelController_pre.OnClickTour", TextWriter.Null);
        Assert.Equal(new[] { "LotusDreams", "LuckyParrot" }, Tiles());
        // The Tour tab sets the needed mission type to "1".
        Assert.Equal("1", ControlMgr.Instance.m_DBMgr.m_MissionDB.V_NeedMissionType);
        Host.Command("click ScencePanelController_pre.OnClickJackpot", TextWriter.Null);
        Assert.Equal(new[] { "JungleWild", "PolarMagic" }, Tiles());
        Host.Command("click ScencePanelController_pre.OnClickFeatur", TextWriter.Null);
        // Only the count is compared after returning to the Featur tab.
        Assert.Equal(regular.Length, Tiles().Length);
        Host.Command("click ScencePanelController_pre.ClickHighLimit", TextWriter.Null);
        // The HighLimit tab's result is checked only after 1.5 of engine time. It sets type "3"
        // and shows the same two machines as the Jackpot tab.
        Engine.Run(1.5f);
        Assert.Equal("3", ControlMgr.Instance.m_DBMgr.m_MissionDB.V_NeedMissionType);
        Assert.Equal(new[] { "JungleWild", "PolarMagic" }, Tiles());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheJackpotTickerShowsTheServersNoticesAndSkipsOnesAlreadyShown()
    {
        InLobby();
        MissionDB missions = ControlMgr.Instance.m_DBMgr.m_MissionDB;
        // Marking notice 1001 as already shown makes the ticker skip it, which the missing "Lily"
        // checks. Notice 1002 being added to the list shows that each notice the ticker displays
        // is recorded.
        missions.HasPlayJackPotID = new List<string> { "1001" };
        JackPotMove_pre ticker = Object.FindObjectOfType<JackPotMove_pre>();
        Engine.Run(12f);
        Assert.Contains("Max", ticker.JackPotStr.text);
        Assert.DoesNotContain("Lily", ticker.JackPotStr.text);
        Assert.Contains("PolarMagic", ticker.JackPotStr.text);
        Assert.Contains("1002", missions.HasPlayJackPotID);
    }

    [Fact]
    public void TheTournamentTickerShowsTheServersNotices()
    {
        InLobby();
        RaceMove_pre ticker = Object.FindObjectOfType<RaceMove_pre>();
        // The tournament ticker needs about 11 of engine time before a server notice appears.
        Engine.Run(11f);
        Assert.Contains("Sam", ticker.JackPotStr.text);
    }

    [Fact]
    public void TheActivityBannerCyclesItsPanelsWithThePageDotsFollowing()
    {
        InLobby();
        ActivityWindow_pre banner = Object.FindObjectOfType<ActivityWindow_pre>();
        UISprite[] dots = banner.PointFt.GetComponentsInChildren<UISprite>();
        // The activity banner has four page dots.
        Assert.Equal(4, dots.Length);
        string before = string.Join(",", dots.Select(d => d.spriteName));
        Engine.Run(6f);
        string after = string.Join(",", dots.Select(d => d.spriteName));
        Assert.NotEqual(before, after);
        // After cycling, exactly one dot carries the lit "dianOn" sprite.
        Assert.Single(dots, d => d.spriteName == "dianOn");
    }

    [Fact]
    public void TheLevelBarShowsTheLevelAndItsClickShowsThePlayersStats()
    {
        InLobby();
        LvExpShow_pre bar = Object.FindObjectOfType<LvExpShow_pre>();
        Assert.Equal("1", bar.LvNum.text);
        Host.Command("click LvExpShow_pre.OnClick", TextWriter.Null);
        Host.Wait(1.5f);
        // The click must have sent getPlayerWins to the server within the 1.5 waited.
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "getPlayerWins");
        CountLevel_pre stats = Object.FindObjectOfType<CountLevel_pre>();
        Assert.NotNull(stats);
        Assert.Contains("Rookie", Host.Screen());
    }

    [Fact]
    public void TheCoinsTrackerShowsTheServersRows()
    {
        InLobby();
        Host.Command("click CoinsTrack_pre.OnClickTrack", TextWriter.Null);
        Host.Wait(1.5f);
        CoinsTrack_pre track = Object.FindObjectOfType<CoinsTrack_pre>();
        // Row 0 shows the server's first entry, with its value formatted with a sign and grouping.
        Assert.Equal("Hourly Bonus", track.m_TrackTitleLab[0].text);
        Assert.Equal("+2,000", track.m_TrackValueLab[0].text);
    }
}

public class MachineListTests
{
    [Fact]
    public void AMachineWhoseIndexIsTakenInItsTabIsDroppedAndTheTabsKeepTheirMachines()
    {
        LobbyTests.InLobby();
        string xml;
        using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
        {
            // Posts getLobbyInfo for id 100001 straight to the test server and blocks on Result
            // for the XML.
            xml = http.PostAsync(TestGame.Server.Url + "getLobbyInfo", new System.Net.Http.FormUrlEncodedContent(
                new Dictionary<string, string> { { "id", "100001" } })).Result.Content.ReadAsStringAsync().Result;
        }
        int end = xml.IndexOf("</slots>");
        // Adds a slot Twin with index 1 in tab 1, an index that tab already uses, so the parser
        // must drop it.
        xml = xml.Insert(end, "<s sid=\"999\" n=\"Twin\" i=\"1\" it=\"1\" ic=\"Twin\" res=\"Twin.zip\" si=\"Twin.png\" f=\"0\" fn=\"0\" fb=\"0\" g=\"0\" rq=\"0\" a=\"1\" d=\"0\" io=\"1\" sv=\"0\" in=\"0\" itm=\"0\" />");
        // A reward pool past the int range (p) is read whole.
        int first = xml.IndexOf("n=\"LotusDreams\"");
        // The attribute goes inside LotusDreams' element, just before its name. 5000000000 is
        // above int.MaxValue (2147483647), so it must be read as a long.
        xml = xml.Insert(first, "p=\"5000000000\" ");
        MissionDB missions = ControlMgr.Instance.m_DBMgr.m_MissionDB;
        missions.SlotsInfo_CallBack(xml);
        Assert.Equal(5000000000L, missions.m_MissionDic0.Values.First().RewardPool);
        // The list is unchanged, with no Twin among the machines.
        Assert.Equal(new[] { "LotusDreams", "LuckyParrot", "JungleWild", "PolarMagic", "ThunderRidge", "WaveRider", "GoldenCrown", "FairyGlen", "ClockTower", "TeddyTown", "BisonPlains", "TwinFeathers", "MistyTrail", "GemCavern", "MagicWand", "RoseGarden", "NightCastle", "TwinCrowns", "OnceUponGold", "IconVault", "SerpentIsle", "EchoSpins", "PhoenixPeak", "BirdsOfPrey", "Hopscotch", "CompassRose", "RankAndFile", "JadeFlight", "GemFlight", "BellTower", "StarMane", "BannerBay", "StandingStones", "DynamiteGulch", "WolfHollow", "StampedeRun", "MirrorReels", "PaintedMesa", "CopperCreek", "VeiledIdol", "ArcherHill", "GrandOrbit", "CoinSquares", "StandingIdols", "TileHall", "GrandFaces", "PoolGems", "DoubleDeck", "HighCard", "MatchedPair", "TreasureDig", "StackedOdds", "TridentDeep", "MinersRidge", "LuckyWheels" }, missions.m_MissionDic0.Values.Select(m => m.name));
        // Tabs 1 to 3 each still hold their two machines.
        Assert.Equal(2, missions.m_MissionDic1.Count);
        Assert.Equal(2, missions.m_MissionDic2.Count);
        Assert.Equal(2, missions.m_MissionDic3.Count);
        // The combined dictionary holds as many machines as tab 0.
        Assert.Equal(missions.m_MissionDic0.Count, missions.m_MissionDic.Count);
    }
}

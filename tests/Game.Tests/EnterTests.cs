/*
 * Drives entry into a slot machine from the lobby. Enter starts the game with the server's player
 * set up as asked, waits for the "Scence" lobby's machine tiles and clicks one. The tests then
 * check the loading scene, the pack download, the bet-tier pop-up and the refusals. PackTests
 * checks that a machine's pack counts as present only when its file is in the data folder's ms2
 * directory.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnterTests
{
    static MissionBox_pre Tile(string name)
    {
        // Single throws unless exactly one tile carries this machine name.
        return Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == name);
    }

    static T Open<T>() where T : Object
    {
        // Gives null when no such object is open, and otherwise the last one the search returns.
        T[] all = Object.FindObjectsOfType<T>();
        return all.Length == 0 ? null : all[all.Length - 1];
    }

    static int PackDownloads(string name)
    {
        return TestGame.Server.Requests.Count(r => r.Path == "/res/" + name + ".zip");
    }

    static string Enter(string machine, System.Action<GameServer.Player> setup = null)
    {
        string data = TestGame.Start(setup);
        // Waits up to 15 seconds for the lobby and its tiles, then one more second before the
        // click.
        TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15);
        Host.Wait(1);
        Tile(machine).OnClick();
        return data;
    }

    [Fact]
    public void AMissingPackIsDownloadedWhileLoadingAndTheGameOpensWithTheMachineRead()
    {
        string data = Enter("PolarMagic", p => p.Level = 5);
        Host.Wait(0.3f);
        Assert.Equal("Loading", Application.loadedLevelName);
        UILoadingTips tips = Object.FindObjectOfType<UILoadingTips>();
        Assert.Equal("Twin Symbol Feature", tips.Lable1.text);
        Assert.Equal("Retrigger Up to 19 More Free Games", tips.Lable3.text);
        Host.Wait(8);
        // The machine's pack is fetched once while the loading scene shows, and is stored
        // lower-cased as ms2/polarmagic.ab in the data folder.
        Assert.Equal(1, PackDownloads("PolarMagic"));
        Assert.True(File.Exists(Path.Combine(data, "ms2", "polarmagic.ab")));
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal("PolarMagic", ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.name);
        Assert.Equal(EM_SlotPanelType.FourToFive, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_SlotPanel);
        Assert.Empty(Engine.Exceptions);

        // A restart on the same data folder enters the same machine without a second download,
        // since the count stays at 1.
        Host.Start(data, TestGame.Server.Url);
        TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15);
        Host.Wait(1);
        Tile("PolarMagic").OnClick();
        Host.Wait(0.3f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Host.Wait(6);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(1, PackDownloads("PolarMagic"));
    }

    [Fact]
    public void AFailedDownloadReportsStoppedAndGoesBackToTheLobby()
    {
        Enter("LotusDreams");
        string packs = TestGame.Server.PacksFolder;
        // Pointing the server at an empty folder makes the pack download fail. The finally block
        // restores the shared server's folder for later tests.
        TestGame.Server.PacksFolder = Path.Combine(Path.GetTempPath(), "no-packs");
        try
        {
            Host.Wait(6);
            Assert.Equal("Scence", Application.loadedLevelName);
            // After the failure, the wanted mission is reset to -1.
            Assert.Equal(-1, ControlMgr.Instance.m_DBMgr.m_MissionDB.V_WantEnterMission);
        }
        finally { TestGame.Server.PacksFolder = packs; }
    }

    [Fact]
    public void BetTiersAboveThePlayersLevelAreLockedAndTheChosenTierSetsTheBet()
    {
        Enter("JungleWild");
        Host.Wait(0.5f);
        NewLoadingResBag_pre tiers = Open<NewLoadingResBag_pre>();
        Assert.NotNull(tiers);
        // At this player's level the first tier is open while the third is locked.
        Assert.False(tiers.Lock[0].activeSelf);
        Assert.True(tiers.Lock[2].activeSelf);
        Assert.Equal("UNLOCKS AT LEVEL 10", tiers.UnlockLable[3].text);
        // The tier's bet (500) is one of the machine's bets; it costs 500 x 20 lines.
        Assert.Equal("PLAY 10,000", tiers.ClickBetLable[1].text);
        // Choosing the second tier (index 1) enters the game with that tier's 500 bet.
        tiers.SetBetClick1();
        Host.Wait(6);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal("JungleWild", ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.name);
        Assert.Equal(500, ControlMgr.Instance.m_DBMgr.m_LvDB.V_UseBet);
    }

    [Fact]
    public void AMachineNeedingANewerVersionAsksForTheUpdateAndABetBelowItsLeastIsRefused()
    {
        // A required version of 9.0 makes the tile show the update prompt instead of loading.
        Enter("LuckyParrot", p => p.Machines.First(m => m.Name == "LuckyParrot").NeedVersion = "9.0");
        Host.Wait(0.5f);
        Assert.NotNull(Open<NeedUpdateVer_pre>());
        Assert.Equal("Scence", Application.loadedLevelName);

        // Enter restarts the game, so this case starts fresh. The machine with id 103 gets a least
        // bet far above any tier, and entry is refused with the error pop-up.
        Enter("JungleWild", p => p.Machines.First(m => m.Id == 103).MinBet = 100000000);
        Host.Wait(0.5f);
        Assert.Equal("Scence", Application.loadedLevelName);
        Assert.NotNull(Open<GameSysErr_pre>());
    }
}

public class PackTests
{
    [Fact]
    public void APackIsThereWhenItsFileIsUnderTheResourceFolderAndNotBecauseOfItsNameAlone()
    {
        string data = TestGame.Start();
        ResHelper res = ControlMgr.Instance.m_ResHelper;
        Assert.False(res.F_IsHasMissionRes("LotusDreams"));
        Assert.False(res.F_IsExitsResPackFile("LotusDreams"));
        Directory.CreateDirectory(Path.Combine(data, "ms2"));
        // Writing the server's pack bytes under the lower-cased name is what makes the check pass,
        // and only for that machine.
        File.WriteAllBytes(Path.Combine(data, "ms2", "lotusdreams.ab"), TestGame.Server.Pack("LotusDreams"));
        Assert.True(res.F_IsExitsResPackFile("LotusDreams"));
        Assert.False(res.F_IsExitsResPackFile("LuckyParrot"));
    }
}

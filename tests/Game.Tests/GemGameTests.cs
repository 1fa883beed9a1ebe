using System.Linq;
using UnityEngine;
using Xunit;

public class GemGameTests
{
    // Five rows "row-v,v,v-picked": each row's three values and the one its pick reveals (x the spin's cost).
    const string Rows = "0-1,2,5-2|1-2,4,10-10|2-3,6,15-3|3-4,8,20-8|4-5,10,25-25";
    static readonly long[] Picked = { 2, 10, 3, 8, 25 };

    static void Click(string handler)
    {
        Host.Command("click BigIconFly2MiniGame_pre." + handler, System.IO.TextWriter.Null);
    }

    /// <summary>Enters GemFlight and spins the paid spin that starts free spins with the gem game, whose pop-up it returns.</summary>
    static BigIconFly2MiniGame_pre Open(out GameConsole_pre console, int effect = 1)
    {
        console = SpinTests.InGame(p => { p.Quests.Clear(); p.NextGemGame = Rows; p.FreeSpins = 1; }, "GemFlight");
        ControlMgr.Instance.m_DBMgr.m_SettingDB.V_Effect = effect;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BigIconFly2MiniGame_pre>() != null, 20));
        return Object.FindObjectOfType<BigIconFly2MiniGame_pre>();
    }

    static UILabel Label(BigIconFly2MiniGame_pre game, int gem)
    {
        return game.zhuanshiFather.Find("zhanshi" + gem).GetComponentInChildren<UILabel>();
    }

    [Fact]
    public void GemFlightsFreeSpinsOpenTheGemGameWhosePicksRevealTheServersRowsAndTheRoundPaysThemWithItsWin()
    {
        BigIconFly2MiniGame_pre game = Open(out GameConsole_pre console);
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        long cost = slots.V_PlayCost;
        long coins = TestGame.Server.Player.Coins;
        long gems = Picked.Sum() * cost;
        Assert.Equal(new[] { "0", Rows, "", gems.ToString() }, slots.V_NowMission.DiamondMiniGameAll);
        // The round starts with the picks' coins; the paid spin paid nothing.
        Assert.Equal(gems, slots.V_FreeSpinBonusAll);
        Assert.Null(Object.FindObjectOfType<FreeSpinStart_pre>());

        // A pick on each row, top to bottom.
        for (int row = 0; row < 5; row++)
        {
            Click("OnClickMain" + (3 * row + 1));
            Host.Wait(1.1f);
        }
        Host.Wait(1.5f);

        // It closes: the titles show the picks through the round, and the free spins start.
        Assert.Null(Object.FindObjectOfType<BigIconFly2MiniGame_pre>());
        BigIconFly2_pre fly = Object.FindObjectOfType<BigIconFly2_pre>();
        Assert.True(fly.TitleObj.activeSelf);
        Assert.Equal(Picked.Select(v => fly.ChangeKM(v * cost)), fly.TitleLabel.Take(5).Select(l => l.text));
        Assert.Null(slots.V_NowMission.DiamondMiniGameAll);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinStart_pre>() != null, 5));
        Host.Command("click FreeSpinStart_pre.OnClickStart", System.IO.TextWriter.Null);

        // The round's summary shows its win, the picks' coins with its spins', credited once with its last spin.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() != null, 20));
        long round = TestGame.Server.Player.Coins - coins;
        Assert.True(round >= gems);
        Assert.Equal(round, slots.V_FreeSpinBonusAll);
        Assert.Equal(round.ToString("n0"), Object.FindObjectOfType<FreeSpinEnd_pre>().WinNum.text);
        Assert.False(fly.TitleObj.activeSelf);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() == null && SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.Equal(coins + round, TestGame.Server.Player.Coins);
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 3, 5));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void OnlyTheRowWhoseTurnItIsTakesOnePickWhichShowsThePickedValueAndItsOthersTheRowsOtherValues()
    {
        BigIconFly2MiniGame_pre game = Open(out GameConsole_pre console);
        long cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost;
        // The second row waits for the first.
        Click("OnClickMain4");
        Assert.False(game.dianjiEff[4].activeSelf);
        Assert.Equal("", Label(game, 4).text);

        // A pick on the first row's last gem shows its picked 2 there, 1 and 5 on the others; a second pick there does nothing.
        Click("OnClickMain2");
        Click("OnClickMain0");
        Assert.True(game.dianjiEff[2].activeSelf);
        Assert.False(game.dianjiEff[0].activeSelf);
        Assert.Equal(new[] { 1, 5, 2 }.Select(v => game.ChangeKM(v * cost)), Enumerable.Range(0, 3).Select(g => Label(game, g).text));
        Assert.False(Label(game, 0).enabled);
        Host.Wait(1.1f);
        Assert.True(Enumerable.Range(0, 3).All(g => Label(game, g).enabled));
        Assert.True(game.SelectEff[1].activeSelf);

        // Then the second row takes its pick: 10 on its first gem.
        Click("OnClickMain3");
        Assert.Equal(new[] { 10, 2, 4 }.Select(v => game.ChangeKM(v * cost)), Enumerable.Range(3, 3).Select(g => Label(game, g).text));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ItsLoopingMusicStopsAsItClosesWithTheEffectsOff()
    {
        BigIconFly2MiniGame_pre game = Open(out GameConsole_pre console, 0);
        AudioSource music = ControlMgr.Instance.m_SoundMgr.GetComponents<AudioSource>().Single(s => s.loop && s.isPlaying && s.clip.name == "HasMiniGameAudio");
        for (int row = 0; row < 5; row++)
        {
            Click("OnClickMain" + 3 * row);
            Host.Wait(1.1f);
        }
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<BigIconFly2MiniGame_pre>() == null, 3));
        Assert.False(music.isPlaying);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

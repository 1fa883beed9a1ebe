/*
 * These tests drive a machine in play through its special rounds: scatter free spins, a free-spin
 * count picked on a choice screen, a respin that holds cells, the rule image shown on entry, and
 * the two-scatter pick. Each test opens a machine through SpinTests.InGame with a player setup
 * that fixes what the test server's next spin returns. It pins the reels with AdminTestValue,
 * presses and releases spin, then waits for the popups the game creates. The server's request log
 * counts "spin" actions, so a round's spins show as extra requests. The server's coin balance is
 * compared with the balance LevelDB shows, and every test ends by asserting that the engine logged
 * no exception.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeSpinTests
{
    [Fact]
    public void ScattersStartFreeSpinsThatRunByThemselvesAndTheSummaryCreditsTheirWin()
    {
        // Two free spins, and one more that the first scatter carries (cells 1, 7 and 13).
        GameConsole_pre console = SpinTests.InGame(p => { p.NextFreeSpins = 2; p.NextScatterExtra = "1,0,0"; p.Quests.Clear(); });
        // slots and level are the client's own data, so the assertions on them check what the game
        // holds, apart from the server's Player record.
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        LevelDB level = ControlMgr.Instance.m_DBMgr.m_LvDB;
        // Reels that win nothing besides the scatters (the game's test icons go with the spin).
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // WaitFor polls its condition until it holds or the limit in its last argument runs out,
        // and it returns whether the condition held; the start popup appears only after the
        // triggering spin resolves.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinStart_pre>() != null, 15));
        // The count is 3: the two free spins from NextFreeSpins plus the one extra that "1,0,0"
        // gives the first scatter.
        Assert.Equal("3", Object.FindObjectOfType<FreeSpinStart_pre>().FreeSpinNum.text);
        ScattarExtra_pre extra = Object.FindObjectOfType<ScattarExtra_pre>();
        // The extra marker is parented under rowImg_0, the first scatter's cell, and shows that
        // scatter's extra count of 1.
        Assert.Equal(new[] { "rowImg_0", "ScattarExtra", "1" }, new[] { extra.transform.parent.name, extra.ExtraSprite.spriteName, extra.ExtraLab.text });
        // Only one marker exists because the other two scatters carry 0 extras.
        Assert.Single(Object.FindObjectsOfType<ScattarExtra_pre>());
        // The pinned reels win nothing besides the scatters, so the shown balance is still the one
        // left after the triggering bet.
        Assert.Equal(98000, level.V_GetNowPoint);
        // Host.Command clicks the named handler as a player would; TextWriter.Null discards the
        // command's output.
        Host.Command("click FreeSpinStart_pre.OnClickStart", System.IO.TextWriter.Null);

        // No click follows the start: the second spin request is the first free spin, which the
        // game sends by itself.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 5));
        // V_FreeSpinNum counts the spins left, so it drops from 3 to 2 once the first free spin is
        // in.
        Assert.True(TestGame.WaitFor(() => slots.V_FreeSpinNum == 2, 5));
        // The total label keeps showing the full count of 3 while the remaining count falls.
        Assert.Equal("3", Object.FindObjectOfType<ShowFreeSpin_pre>().FreeNumAllLab.text);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() != null, 20));
        // Four spins in all: the triggering spin plus exactly the three free spins and no more.
        Assert.Equal(4, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        // The whole free-spin win is what the server credited on top of the 98000 held before the
        // round began.
        long roundWin = TestGame.Server.Player.Coins - 98000;
        // "n0" formats with group separators and no decimals, so the summary must match the
        // server's total to the coin.
        Assert.Equal(roundWin.ToString("n0"), Object.FindObjectOfType<FreeSpinEnd_pre>().WinNum.text);
        // The shown balance already equals the server's when the summary is up.
        Assert.Equal(TestGame.Server.Player.Coins, level.V_GetNowPoint);

        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() == null && SpinTests.Idle(console), 10));
        // The console's gold label is "$" plus the server balance in the same "n0" form.
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Assert.Equal(0, slots.V_FreeSpinNum);
        // A normal spin after the round must charge the bet again, which proves the free-spin
        // state was cleared.
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // The check runs straight after release, so the 2000 bet comes off the shown balance
        // before any server reply.
        Assert.Equal(TestGame.Server.Player.Coins - 2000, level.V_GetNowPoint);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheFreeSpinChoiceGoesWithTheNextSpinWhichStartsTheChosenCount()
    {
        // Each choice in FreeSpinChoices is three fields split by underscores; the labels below
        // show the last field of each (5, 2 and 9) in order.
        GameConsole_pre console = SpinTests.InGame(p => { p.NextFreeSpins = 1; p.Quests.Clear(); p.FindMachine(102).FreeSpinChoices = "1_0_5,2_0_2,3_0_9"; }, "LuckyParrot", 7);
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // The scatters' special win: PandaAnim (the machine's free-spin effect 2) reveals them one by one and closes.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<PandaAnim_pre>() != null, 15));
        PandaAnim_pre panda = Object.FindObjectOfType<PandaAnim_pre>();
        // After 0.2 s all three icons already carry sprite "13", but the first reveal tween is
        // still hidden.
        Host.Wait(0.2f);
        Assert.Equal(new[] { "13", "13", "13" }, panda.PandaIcon.Take(3).Select(i => i.spriteName));
        Assert.False(panda.PandaTween[0].gameObject.activeSelf);
        Host.Wait(1.1f);
        // About 1.3 s in, the first two tweens are active and the third is not, so the reveals
        // come one at a time.
        Assert.Equal(new[] { true, true, false }, panda.PandaTween.Take(3).Select(t => t.gameObject.activeSelf));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinSelect_pre>() != null, 15));
        // The special-win animation has closed by the time the choice screen appears.
        Assert.Null(Object.FindObjectOfType<PandaAnim_pre>());
        FreeSpinSelect_pre select = Object.FindObjectOfType<FreeSpinSelect_pre>();
        Host.Wait(4.5f);
        // The three wild labels follow the order of FreeSpinChoices.
        Assert.Equal(new[] { "5", "2", "9" }, new[] { select.FreeSpinWildLab1.text, select.FreeSpinWildLab2.text, select.FreeSpinWildLab3.text });
        // OnClickStart2 takes the second choice.
        Host.Command("click FreeSpinSelect_pre.OnClickStart2", System.IO.TextWriter.Null);

        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 2, 10));
        // The choice is sent as selFree on the next spin request and not in a request of its own.
        Assert.Equal("2", TestGame.Server.Requests.Last(r => r.Action == "spin").Get("selFree"));
        // V_FreeSpinAll becomes the second choice's count of 2.
        Assert.True(TestGame.WaitFor(() => slots.V_FreeSpinAll == 2, 5));
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<FreeSpinEnd_pre>() != null, 15));
        // Three spins: the trigger, then the two chosen free spins, the first of which is the spin
        // that carried the choice.
        Assert.Equal(3, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ARespinHoldsItsCellsWhileTheOthersSpinForItsCountWithTheNoticeAndTheBar()
    {
        // Seeding the server's Random with 7 makes the held icon and cells the same on every run.
        GameConsole_pre console = SpinTests.InGame(p => { p.NextRespin = true; p.Quests.Clear(); p.Random = new System.Random(7); }, "LuckyParrot", 7);
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ReSpinStart_pre>() != null, 15));
        // The respin round lasts three spins.
        Assert.Equal("3", Object.FindObjectOfType<ReSpinStart_pre>().FreeSpinNum.text);
        // The held icon is read from the server's machine state, so the test does not hard-code
        // it.
        int held = TestGame.Server.Player.FindMachine(102).RespinIcon;
        // V_RespinAnim, indexed by the held icon, lists the held cells 1, 4 and 7.
        Assert.Equal(new[] { 1, 4, 7 }, slots.V_RespinAnim[held]);
        // One RespinMain_pre overlay exists for each held cell.
        Assert.Equal(3, Object.FindObjectsOfType<RespinMain_pre>().Length);
        Assert.Equal("1", Object.FindObjectOfType<RespinBar_pre>().RespinNum.text);
        // The start notice closes by itself within about four seconds.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ReSpinStart_pre>() == null, 4));

        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ReSpinStart_pre>() != null, 15));
        // The notice comes back for each later respin, worded with the current and total counts.
        Assert.Equal("RESPIN 2 OF 3", Object.FindObjectOfType<ReSpinStart_pre>().FreeSpinNum2.text);
        Assert.Equal(2, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        // After the second spin the held cells still carry the held icon; F_GetIconByIndex returns
        // it as a string, which is parsed to compare.
        Assert.Equal(new[] { held, held, held }, new[] { 1, 4, 7 }.Select(c => int.Parse(slots.F_GetIconByIndex(c))));
        // V_RespinNum of -1 marks the respin round as over.
        Assert.True(TestGame.WaitFor(() => slots.V_RespinNum == -1 && SpinTests.Idle(console), 30));
        // Four spins: the trigger plus three respins.
        Assert.Equal(4, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        // Ending the round removes the bar and every held-cell overlay.
        Assert.Null(Object.FindObjectOfType<RespinBar_pre>());
        Assert.Empty(Object.FindObjectsOfType<RespinMain_pre>());
        long coins = TestGame.Server.Player.Coins;
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // A spin after the round is charged the normal bet of 2000 again.
        Assert.Equal(coins - 2000, ControlMgr.Instance.m_DBMgr.m_LvDB.V_GetNowPoint);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TheMachinesRuleImageShowsForThreeSecondsAsItOpensAndThenTheGameGoesOn()
    {
        // The game opens with no player setup, and the rule image is up as soon as InGame returns.
        GameConsole_pre console = SpinTests.InGame(null, "LuckyParrot", 0.5f);
        ShowSpecRule_pre rule = Object.FindObjectOfType<ShowSpecRule_pre>();
        Assert.Equal("Rule", rule.SpecImg.spriteName);
        Host.Wait(2);
        // Two seconds in, the hide animation has not started yet.
        Assert.False(rule.HideAnim.enabled);
        // The image is gone within three more seconds, so it closes after about three seconds in
        // all.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ShowSpecRule_pre>() == null, 3));
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // Spin works once the rule image is gone, and exactly one spin request reaches the server.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 1, 5));
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void TwoScattersOpenThePickWhoseBoxesShowTheServersIconsInPickOrderAndItClosesItself()
    {
        // NextScatterPick gives, in order, the icons that the boxes reveal as they are picked.
        GameConsole_pre console = SpinTests.InGame(p => { p.NextScatterPick = "5,13,7"; });
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<TwoScatterSelect_pre>() != null, 10));
        TwoScatterSelect_pre pick = Object.FindObjectOfType<TwoScatterSelect_pre>();
        // The wait lets the pick screen finish opening before a box is clicked.
        Host.Wait(2.5f);
        Host.Command("click TwoScatterSelect_pre.ClickIcon2", System.IO.TextWriter.Null);
        // The clicked box, the second one, gets the first server icon, 5.
        Assert.Equal("5", pick.IconSprite[1].spriteName);
        Host.Wait(2.5f);
        // The boxes left are filled with the remaining icons in box order: the first box gets 13
        // and the third gets 7.
        Assert.Equal(new[] { "13", "5", "7" }, pick.IconSprite.Take(3).Select(i => i.spriteName));
        // The pick closes itself within three seconds, with no click needed.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<TwoScatterSelect_pre>() == null, 3));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 5));
        // Closing the pick empties ScatterSelectIcon, and no free spins follow from it.
        Assert.Empty(ControlMgr.Instance.m_DBMgr.m_slotsDB.ScatterSelectIcon);
        Assert.Equal(0, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_FreeSpinNum);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

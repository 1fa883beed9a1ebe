using System.Linq;
using UnityEngine;
using Xunit;

public class EmeraldFairyTests
{
    [Fact]
    public void FairyGlensJackpotsCountToTheirBetScaledTargetsAndAWinLockRespinSeriesLocksCellsAndPaysItsJackpotOnClose()
    {
        // FairyGlen's jackpots (pl entry 4): fixed parts 50000, 200000, 1000000 and bases 10, 20, 50 per coin of the
        // spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "FairyGlen");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        EmeraldFairyPlay_pre fairy = Object.FindObjectOfType<EmeraldFairyPlay_pre>();
        Assert.NotNull(fairy);
        Assert.Same(overlays.DiamondPlane.transform, fairy.transform.parent);
        Assert.Equal(new Vector3(0, -30, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.95f, 0.95f, 0.95f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        Assert.True(TestGame.WaitFor(() => fairy.GrandValue.text == (1000000 + 50 * cost).ToString("n0"), 5));
        Assert.Equal((50000 + 10 * cost).ToString("n0"), fairy.MiniValue.text);
        Assert.Equal((200000 + 20 * cost).ToString("n0"), fairy.MajorValue.text);

        // A higher bet: the values count up to the new targets over three seconds.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(1.5f);
        Assert.InRange(long.Parse(fairy.MajorValue.text.Replace(",", "")), 200000 + 20 * cost + 1, 200000 + 20 * cost2 - 1);
        Host.Wait(2);
        Assert.Equal((200000 + 20 * cost2).ToString("n0"), fairy.MajorValue.text);
        Assert.Equal((1000000 + 50 * cost2).ToString("n0"), fairy.GrandValue.text);

        // The server's major win-lock series on a spin whose reels win nothing: the middle cells of the first two
        // reels (icons 2 and 5) lock and the respin title shows before the respin, which goes by itself.
        long coins = TestGame.Server.Player.Coins;
        long jackpot = 200000 + 20 * cost2;
        TestGame.Server.Player.NextWinLockRespin = 2;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.False(fairy.ReSpinTitle.activeSelf);
        Assert.True(TestGame.WaitFor(() => fairy.LockIconFather.childCount == 2, 15));
        Assert.Equal(new[] { "2", "5" }, Sprites(fairy));
        Assert.True(fairy.jihuo[0].activeSelf);
        Assert.False(fairy.jihuo[1].activeSelf);
        Assert.True(TestGame.WaitFor(() => fairy.ReSpinTitle.activeSelf, 3));
        // The first respin locks the third reel's middle cell and lights the second reel; the second respin pays the
        // jackpot, its pop-up counting up to it.
        Assert.True(TestGame.WaitFor(() => fairy.LockIconFather.childCount == 3, 15));
        Assert.True(fairy.jihuo[1].activeSelf);
        Assert.False(fairy.jihuo[2].activeSelf);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ComJackPotBonus_pre>() != null, 20));
        ComJackPotBonus_pre bonus = Object.FindObjectOfType<ComJackPotBonus_pre>();
        Assert.True(bonus.winJackPotAlert[2].activeSelf);
        Assert.Equal(3, TestGame.Server.Requests.Count(r => r.Action == "spin"));
        Assert.Equal(coins - cost2 + jackpot, TestGame.Server.Player.Coins);
        Host.Wait(0.3f);
        Assert.InRange(long.Parse(bonus.WinBonus[2].text.Replace(",", "")), 1, jackpot - 1);
        Host.Wait(1.5f);
        Assert.Equal(jackpot.ToString("n0"), bonus.WinBonus[2].text);

        // Closing pays it and ends the series: the locked cells and lit reels go, and spinning goes on at a cost.
        Host.Command("click ComJackPotBonus_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ComJackPotBonus_pre>() == null && SpinTests.Idle(console), 10));
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$" + TestGame.Server.Player.Coins.ToString("n0"), 5));
        Host.Wait(0.1f);
        Assert.Equal(0, fairy.LockIconFather.childCount);
        Assert.DoesNotContain(fairy.jihuo, j => j.activeSelf);
        Assert.Equal("-1", slots.V_NowMission.ComJackpotIndex);
        Assert.Equal(0, slots.V_NowMission.RespinSpinNumNow);
        coins = TestGame.Server.Player.Coins;
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Requests.Count(r => r.Action == "spin") == 4, 5));
        Assert.Equal(coins - cost2, TestGame.Server.Player.Coins);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    private static string[] Sprites(EmeraldFairyPlay_pre fairy)
    {
        return Enumerable.Range(0, fairy.LockIconFather.childCount)
            .Select(i => fairy.LockIconFather.GetChild(i).Find("Sprite").GetComponent<UISprite>().spriteName).ToArray();
    }
}

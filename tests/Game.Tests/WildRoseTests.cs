using UnityEngine;
using Xunit;

public class WildRoseTests
{
    [Fact]
    public void RoseGardensTopBarCountsToItsBetScaledTargetsAndAJackpotOpensItsPopUp()
    {
        // RoseGarden's jackpots (pl entry 17): fixed parts 50000, 200000, 1000000 and bases 10, 20, 50 per coin of the
        // spin's cost.
        GameConsole_pre console = SpinTests.InGame(p => p.Quests.Clear(), "RoseGarden");
        SlotsMachineDB slots = ControlMgr.Instance.m_DBMgr.m_slotsDB;
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        WildRosePlayer_pre bar = Object.FindObjectOfType<WildRosePlayer_pre>();
        Assert.NotNull(bar);
        Assert.Same(overlays.DiamondPlane.transform, bar.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        long cost = slots.V_PlayCost;
        Assert.True(TestGame.WaitFor(() => bar.GrandValue.text == (1000000 + 50 * cost).ToString("n0"), 5));
        Assert.Equal((50000 + 10 * cost).ToString("n0"), bar.MiniValue.text);
        Assert.Equal((200000 + 20 * cost).ToString("n0"), bar.MajorValue.text);

        // A higher bet: the values count up to the new targets over three seconds.
        console.SendMessage("OnClickAdd");
        long cost2 = slots.V_PlayCost;
        Assert.True(cost2 > cost);
        Host.Wait(1.5f);
        Assert.InRange(long.Parse(bar.MajorValue.text.Replace(",", "")), 200000 + 20 * cost + 1, 200000 + 20 * cost2 - 1);
        Host.Wait(2);
        Assert.Equal((200000 + 20 * cost2).ToString("n0"), bar.MajorValue.text);
        Assert.Equal((1000000 + 50 * cost2).ToString("n0"), bar.GrandValue.text);

        // The server's major jackpot on a spin whose reels win nothing: the bar opens the jackpot pop-up for the major.
        AJackpotSpinOpensThePopUp(console, bar.JackPotEff, () => TestGame.Server.Player.NextWildRose = 2, 200000 + 20 * cost2);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    /// <summary>Spins reels that win nothing after win sets the server to a major jackpot worth jackpot: the server
    /// credits it with the spin, and the bar lights the major and opens the jackpot pop-up WildRoseJackPotBonus_pre
    /// with the coins it pays on close.</summary>
    public static void AJackpotSpinOpensThePopUp(GameConsole_pre console, GameObject[] jackPotEff, System.Action win, long jackpot)
    {
        AJackpotSpinOpensThePopUpFor(console, jackPotEff, win, jackpot, 1);
    }

    /// <summary>As AJackpotSpinOpensThePopUp, for the tier lit (0 minor .. 2 grand).</summary>
    public static void AJackpotSpinOpensThePopUpFor(GameConsole_pre console, GameObject[] jackPotEff, System.Action win, long jackpot, int tier)
    {
        long cost = ControlMgr.Instance.m_DBMgr.m_slotsDB.V_PlayCost;
        long coins = TestGame.Server.Player.Coins;
        win();
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<WildRoseJackPotBonus_pre>() != null, 15));
        Assert.Equal(coins - cost + jackpot, TestGame.Server.Player.Coins);
        Assert.Equal(jackpot, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum);
        for (int i = 0; i < 3; i++) Assert.Equal(i == tier, jackPotEff[i].activeSelf);
    }
}

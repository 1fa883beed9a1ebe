/*
 * The test opens JungleWild from the lobby's jackpot tab. The AllJackPot_pre panel must sit under
 * DiamondPlane, with the reel area moved down and scaled to 0.9. The panel lists pool 1 with the
 * top tier first. A spin then grows the server's pool, and a fresh jackpot fetch must carry the
 * new values into the labels.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AllJackPotTests
{
    [Fact]
    public void TheJackpotTabsJungleWildShowsItsPoolTopTierFirstAndFollowsAPoolUpdate()
    {
        // JungleWild of the jackpot tab (2103) feeds pool 1 (pl entry 28: 50000, 200000, 1000000, 5000000, lowest first).
        TestGame.Start(p => p.Quests.Clear());
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
        Host.Wait(2);
        Host.Command("click ScencePanelController_pre.OnClickJackpot", TextWriter.Null);
        // Single fails unless exactly one mission box is named JungleWild.
        Object.FindObjectsOfType<MissionBox_pre>().Single(b => b.m_missionInfo.name == "JungleWild").OnClick();
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Game", 15));
        Host.Wait(3);
        GameConsole_pre console = Object.FindObjectOfType<GameConsole_pre>();
        SlotsAndRewardMgr overlays = Object.FindObjectOfType<SlotsAndRewardMgr>();
        AllJackPot_pre panel = Object.FindObjectOfType<AllJackPot_pre>();
        Assert.Equal(2103, ControlMgr.Instance.m_DBMgr.m_slotsDB.V_NowMission.Id);
        Assert.NotNull(panel);
        Assert.Same(overlays.DiamondPlane.transform, panel.transform.parent);
        Assert.Equal(new Vector3(0, -36, 0), overlays.RewardFatherTf.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), overlays.RewardFatherTf.localScale);
        // The labels reverse the pool's lowest-first order. Label 0 shows index 3 (5,000,000),
        // label 3 shows index 0 (50,000), and the fifth label is blank.
        Assert.Equal(new[] { "5,000,000", "1,000,000", "200,000", "50,000", "" }, panel.JackPotLab.Take(5).Select(l => l.text));

        // A spin grows the server's pool; the pool request (getJackpot) brings the new values, which the labels follow.
        ControlMgr.Instance.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,7,8,1,2,3,4,5,6,7";
        console.OnClickSpin();
        console.OnClickSpinRelease();
        // Values[3] is the top tier. It exceeds 5,000,000 once the spin has fed the pool.
        Assert.True(TestGame.WaitFor(() => TestGame.Server.Player.FindPool(1).Values[3] > 5000000, 5));
        Assert.True(TestGame.WaitFor(() => SpinTests.Idle(console), 15));
        ControlMgr.Instance.m_DBMgr.m_MissionDB.F_GetJackPotInfo();
        long[] pool = TestGame.Server.Player.FindPool(1).Values.ToArray();
        // The values are read after the fetch, so the labels must match the server's current pool:
        // label 0 equals pool[3] and label 3 equals pool[0].
        Assert.True(TestGame.WaitFor(() => panel.JackPotLab[0].text == pool[3].ToString("n0"), 5));
        Assert.Equal(pool[0].ToString("n0"), panel.JackPotLab[3].text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

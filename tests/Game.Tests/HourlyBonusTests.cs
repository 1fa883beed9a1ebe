/*
 * These tests check the lobby's hourly bonus box. When the bonus is due the box offers COLLECT,
 * and clicking it sends getSlotClaim, credits 1000 on both client and server and starts a one-hour
 * countdown. When the server finds the claim not yet due, an error popup appears, nothing is
 * credited and the box keeps offering the collect.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HourlyBonusTests
{
    static CollectBox_pre Box() { return Object.FindObjectOfType<CollectBox_pre>(); }

    [Fact]
    public void TheLobbysHourlyBonusOffersCollectThenCreditsItAndCountsDownAgain()
    {
        LobbyTests.InLobby();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        long coins = lv.V_GetNowPoint;
        // The bonus is due when the lobby opens, so the box shows COLLECT.
        Assert.Equal("COLLECT", Box().ContionNumNew.text);
        Assert.True(Box().ContionNumNew.enabled);

        Host.Command("click CollectBox_pre.OnClick", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => lv.V_GetNowPoint == coins + 1000, 5));
        // The claim is sent as getSlotClaim with stu "1".
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "getSlotClaim" && r.Get("stu") == "1");
        Assert.Equal(coins + 1000, TestGame.Server.Player.Coins);
        Host.Wait(2);
        Assert.False(Box().ContionNumNew.enabled);
        // Two seconds after the claim, the countdown reads an hour minus those seconds, so it
        // starts with "00:59:5".
        Assert.StartsWith("Collect in 00:59:5", Box().ContionNum.text);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void ACollectTheServerFindsNotDueShowsTheRefusalAndCreditsNothing()
    {
        LobbyTests.InLobby();
        LevelDB lv = ControlMgr.Instance.m_DBMgr.m_LvDB;
        long coins = lv.V_GetNowPoint;
        // Collected elsewhere since the lobby asked: the box still offers it.
        TestGame.Server.Player.LastClaim = System.DateTime.Now;
        Host.Command("click CollectBox_pre.OnClick", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<GameSysErr_pre>() != null, 5));
        Assert.Equal(coins, lv.V_GetNowPoint);
        Assert.Equal(coins, TestGame.Server.Player.Coins);
        // GetBonus stays enabled, so the box still offers the collect after the refusal.
        Assert.True(Box().GetBonus.enabled);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

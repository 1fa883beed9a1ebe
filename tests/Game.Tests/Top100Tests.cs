/*
 * Tests the ranking pop-up opened from the game view across its three tabs: week, month and all
 * time. Rival points are seeded before the game starts. Each tab is then read back as one "rank
 * name value" string per TopInfo_pre row, in list order, and compared with the expected ranking.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Top100Tests
{
    static string[] Names(Top100_pre top)
    {
        // Builds one string per row from its rank, name and value labels, e.g. "1 Ben 300,000".
        return top.ListRoot.GetComponentsInChildren<TopInfo_pre>().Select(r => r.RankNum.text + " " + r.UserName.text + " " + r.UserLevel.text).ToArray();
    }

    [Fact]
    public void TheLeaderboardShowsTheWeeksTheMonthsAndAllTimeRanks()
    {
        // Only the weekly tab reflects these seeded points: Anna is Rivals[0] with 50,000 and Cleo
        // is Rivals[2] with 90,000.
        SpinTests.InGame(p => { p.Tournament.Rivals[0].Points = 50000; p.Tournament.Rivals[2].Points = 90000; });
        string coins = TestGame.Server.Player.Coins.ToString("n0");
        Host.Command("click GameView.OnClickRank", System.IO.TextWriter.Null);
        Top100_pre top = Object.FindObjectOfType<Top100_pre>();
        Assert.NotNull(top);
        // The list fills asynchronously, so the test waits for all four rows before reading them.
        Assert.True(TestGame.WaitFor(() => top.ListRoot.GetComponentsInChildren<TopInfo_pre>().Length == 4, 5));
        Host.Wait(0.1f);
        Assert.Contains(TestGame.Server.Requests, r => r.Action == "ranking" && r.Get("type") == "0");
        // This week: the rivals' race points and the player's coins. Paid ranks show their bonus and the week's time left.
        Assert.Equal(new[] { "1 Ben 300,000", "2 Guest " + coins, "3 Cleo 90,000", "4 Anna 50,000" }, Names(top));
        TopInfo_pre first = top.ListRoot.GetComponentsInChildren<TopInfo_pre>()[0];
        Assert.Equal("Top11", first.UserRank.spriteName);
        Assert.True(first.Btn.activeSelf);
        Assert.Equal("$500,000", first.UserBonus.text);
        Assert.NotEqual("", first.UserTime.text);

        Host.Command("click Top100_pre.OnClickMonth", System.IO.TextWriter.Null);
        Host.Wait(0.1f);
        // On the month and all-time tabs the player is always fourth, whatever the coin balance.
        Assert.Equal(new[] { "1 Ben 1,200,000", "2 Cleo 360,000", "3 Anna 200,000", "4 Guest " + coins }, Names(top));
        Host.Command("click Top100_pre.OnClickAll", System.IO.TextWriter.Null);
        Host.Wait(0.1f);
        Assert.Equal(new[] { "1 Ben 6,000,000", "2 Cleo 1,800,000", "3 Anna 1,000,000", "4 Guest " + coins }, Names(top));
        // Unlike the weekly top row, the all-time top row hides its Btn.
        Assert.False(top.ListRoot.GetComponentsInChildren<TopInfo_pre>()[0].Btn.activeSelf);
        Host.Command("click Top100_pre.OnClickClose", System.IO.TextWriter.Null);
        Assert.Null(Object.FindObjectOfType<Top100_pre>());
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

/*
 * Clicking the due cocktail disables its button at once and pays the server's 2000 bonus through
 * exactly one getCocktailBonus request. Its label then counts down from just under an hour and the
 * button stays disabled.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CocktailTests
{
    [Fact]
    public void TheGameScreensDueCocktailPaysTheServersBonusOnceAndCountsDownToTheNext()
    {
        GameConsole_pre console = SpinTests.InGame();
        JWJ_pre cocktail = Object.FindObjectOfType<JWJ_pre>();
        long coins = TestGame.Server.Player.Coins;
        Assert.True(cocktail.Main.activeSelf);
        Assert.Equal("TAP ME", cocktail.TimeToUnCollect.text);
        Assert.True(cocktail.Buttom.enabled);

        Host.Command("click JWJ_pre.OnClickJwJ", TextWriter.Null);
        // The button is disabled immediately, before any answer arrives.
        Assert.False(cocktail.Buttom.enabled);
        Assert.True(TestGame.WaitFor(() => cocktail.TimeToUnCollect.text.StartsWith("00:59:"), 5));
        Assert.Equal(coins + 2000, TestGame.Server.Player.Coins);
        // "$102,000" is the starting balance plus the 2000 bonus, so the player starts this test
        // with 100,000.
        Assert.True(TestGame.WaitFor(() => console.GoldNum.text == "$102,000", 5));
        Assert.Single(TestGame.Server.Requests, r => r.Action == "getCocktailBonus");
        Assert.False(cocktail.Buttom.enabled);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }
}

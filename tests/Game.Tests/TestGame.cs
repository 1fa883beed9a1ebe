using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as example/ does, in a fresh data folder, against the server stand-in on a
/// loopback port.
/// </summary>
public static class TestGame
{
    public static GameServer.Server Server { get; private set; } = GameServer.Server.Start(0);

    /// <summary>A new server for each start, so that posts still under way from the last game cannot reach it.</summary>
    public static string Start(System.Action<GameServer.Player> setup = null)
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Server.Stop();
        Server = GameServer.Server.Start(0);
        // Free spins, scatter picks, respins and jackpots start only when a test asks for them.
        Server.Player.FreeSpinChance = Server.Player.ScatterPickChance = Server.Player.RespinChance = Server.Player.OneJackPotChance = Server.Player.OneJackPotCollectChance = Server.Player.SaveRespinChance = Server.Player.RhinoThunderChance = Server.Player.HotSymbolChance = Server.Player.WinLockRespinChance = Server.Player.CuddlyPlayChance = Server.Player.RagingBuffaloChance = Server.Player.FredsMisChance = Server.Player.WildPropChance = Server.Player.WildRoseChance = Server.Player.VampireMoneyChance = Server.Player.OnceJackPotChance = Server.Player.MedusaRespinChance = Server.Player.ReSpinNewChance = Server.Player.AlightChance = Server.Player.TwoBirdWildChance = Server.Player.JumpWildChance = Server.Player.CompassWildChance = Server.Player.BigRankWildChance = Server.Player.BigIconChance = Server.Player.MultIconFlyChance = Server.Player.UnicornMagicChance = Server.Player.StandWildChance = Server.Player.ChangeWildChance = Server.Player.CloneChance = Server.Player.IconWildChance = Server.Player.NtoNWildChance = Server.Player.RevealChance = Server.Player.ShootWildChance = Server.Player.MiddleBigIconChance = Server.Player.JackPotChance = Server.Player.PositionBonusChance = Server.Player.CombBlockChance = Server.Player.BigIconAdminChance = Server.Player.MiniGameChance = Server.Player.AllJackPotChance = Server.Player.PoseidonChance = Server.Player.MinersGoldChance = Server.Player.MedusaGameChance = Server.Player.MoveBarGameChance = Server.Player.SurfCashChance = Server.Player.GemGameChance = Server.Player.ScatterExtraChance = Server.Player.GloriousPlayChance = Server.Player.WinMultiplyChance = Server.Player.LuckySpinChance = 0;
        // No welcome-back coins, the day's five-day and daily bar bonuses collected: the hourly claim offers COLLECT.
        Server.Player.WelcomeBackCoins = 0;
        Server.Player.LastDayBonus = System.DateTime.Today;
        Server.Player.LastDailyBar = System.DateTime.Today;
        // No activities (their indicators and boxes), and no match-up won by play: a test sets what it needs.
        Server.Player.Activities.Clear();
        foreach (GameServer.Quest q in Server.Player.Quests)
            if (q.Kind.StartsWith("matchUp")) q.Target = long.MaxValue;
        // Seeded reels: a random five of a kind (whose pop-up waits for a tap) cannot stop a test's spins.
        Server.Player.Random = new System.Random(3);
        if (setup != null) setup(Server.Player);
        Server.ClearRequests();
        Host.Start(data, Server.Url);
        return data;
    }

    /// <summary>Runs frames at the clock's pace until the condition holds (at most maxSeconds).</summary>
    public static bool WaitFor(System.Func<bool> condition, float maxSeconds = 10f)
    {
        for (float t = 0; t < maxSeconds; t += 0.1f)
        {
            if (condition()) return true;
            Host.Wait(0.1f);
        }
        return condition();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Host.FrameTime);
    }
}

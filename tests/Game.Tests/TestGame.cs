using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as example/ does, in a fresh data folder, against the server stand-in on a
/// loopback port (one server for the run, its player state new for each start).
/// </summary>
public static class TestGame
{
    public static readonly GameServer.Server Server = GameServer.Server.Start(0);

    public static string Start(System.Action<GameServer.Player> setup = null)
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Server.Player = new GameServer.Player();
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

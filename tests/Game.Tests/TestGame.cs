using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as example/ does, in a fresh data folder.</summary>
public static class TestGame
{
    public static string Start()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Host.Start(data);
        return data;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Host.FrameTime);
    }
}

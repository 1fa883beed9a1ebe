/*
 * Parses the data folder and server options, starts the host, feeds console lines to Host.Command
 * until input ends or the game quits, then saves the settings.
 */
using System;
using System.IO;

/// <summary>
/// dotnet run --project example [-- --data FOLDER] [--server http://127.0.0.1:PORT/slot/]; then type click, wait, screen or quit.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Directory.GetCurrentDirectory(), "game-data");
        string server = null;
        // A flag with no value after it, as the last argument, is skipped.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
            if (args[i] == "--server") server = args[i + 1];
        }
        Host.Start(data, server);
        Console.WriteLine("started: scene " + UnityEngine.Application.loadedLevelName + "; type click, wait, screen or quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Command(line, Console.Out)) break;
        }
        // Host.Command saves only on quit; this also covers input ending.
        UnityEngine.PlayerPrefs.Save();
        return 0;
    }
}

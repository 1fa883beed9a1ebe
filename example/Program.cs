using System;
using System.IO;

/// <summary>
/// dotnet run --project example [-- --data FOLDER]; then type click, wait, screen or quit.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Directory.GetCurrentDirectory(), "game-data");
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
        Host.Start(data);
        Console.WriteLine("started: scene " + UnityEngine.Application.loadedLevelName + "; type click, wait, screen or quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Command(line, Console.Out)) break;
        }
        UnityEngine.PlayerPrefs.Save();
        return 0;
    }
}

using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        var assets = args.Length > 0 ? args[0] : FindAssets();
        Player.Boot(assets);
        string line;
        while ((line = Console.In.ReadLine()) != null && !UnityEngine.Application.QuitRequested)
            Player.Apply(line, Console.Out);
        Player.Quit();
        return 0;
    }

    private static string FindAssets()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "assets")) && File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                    return Path.Combine(dir.FullName, "assets");
        throw new DirectoryNotFoundException("assets/ not found beside Game.sln");
    }
}

using System;
using System.Diagnostics;
using System.IO;

// Runs the start program as the player would: typed input lines in, what it prints out. Each run is a fresh
// process, so a test can restart the game and see what was saved.
public static class StartProcess
{
    public static string Run(string saveFolder, params string[] inputLines) => RunWithAssets(null, saveFolder, inputLines);

    // The start program on another assets folder (as a build for another device carries other settings).
    public static string RunWithAssets(string assetsFolder, string saveFolder, params string[] inputLines)
    {
        // Start.dll sits beside the test assembly. The assets folder is an optional second
        // argument, quoted so paths with spaces pass whole.
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Start.dll") + "\"" +
                                                  (assetsFolder != null ? " \"" + assetsFolder + "\"" : ""))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        // The game reads and writes its saves only in the folder given here.
        info.Environment["GAME_DATA_PATH"] = saveFolder;
        using var process = Process.Start(info);
        foreach (var line in inputLines)
            process.StandardInput.WriteLine(line);
        // Closing input tells the game its typed lines are over.
        process.StandardInput.Close();
        // Output is read to the end before waiting for exit: waiting first can hang once the
        // output pipe fills.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // A nonzero exit fails the test with everything the game printed.
        if (process.ExitCode != 0) throw new Exception("start exited with " + process.ExitCode + "\n" + output);
        return output;
    }

    // A copy of the assets folder with one file's text changed, as another build carries other settings.
    public static string AssetsWith(string file, string from, string to)
    {
        // Each call copies into its own new folder, so concurrent runs never share changed assets.
        var folder = Path.Combine(Path.GetTempPath(), "welvavel-assets-" + Guid.NewGuid().ToString("N"));
        foreach (var asset in Directory.GetFiles(Player.FindAssets(), "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(folder, Path.GetRelativePath(Player.FindAssets(), asset));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(asset, target);
        }
        var changed = Path.Combine(folder, file);
        // Every occurrence is replaced; if `from` is absent the copy keeps the file unchanged.
        File.WriteAllText(changed, File.ReadAllText(changed).Replace(from, to));
        return folder;
    }

    /// <summary>
    /// Only a new unique path; this line creates no folder.
    /// </summary>
    public static string NewSaveFolder() => Path.Combine(Path.GetTempPath(), "welvavel-test-" + Guid.NewGuid().ToString("N"));
}

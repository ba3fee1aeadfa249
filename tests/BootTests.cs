using System;
using System.IO;
using GARMERO.GameProgress;
using Xunit;

// J1: the start object boots the game to the menu level, and quitting saves.
public class BootTests
{
    [Fact]
    public void BootReachesTheMenuLevelAndQuitSaves()
    {
        var saveFolder = Path.Combine(Path.GetTempPath(), "welvavel-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saveFolder);

        Player.Boot(Player.FindAssets());
        Assert.Equal(GameState.Running, GameEntryBase.Instance.GameState);
        Assert.Equal("MenuLevel", LevelManager.Instance.NowLevel.name);

        Player.Quit();
        Assert.True(File.Exists(Path.Combine(saveFolder, "GameSaveFiles", "SaveFilesPathManifest.json")));
    }
}

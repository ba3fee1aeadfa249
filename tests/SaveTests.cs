/*
 * Writes unlocked-level data through SaveDataContainer into a new save folder, then reads it back
 * with a second container on the same manifest path.
 */
using System;
using GARMERO.Data;
using Xunit;

// J6: what the game saves comes back at the next start.
public class SaveTests
{
    [Fact]
    public void UnlockedLevelsComeBackFromTheSaveFile()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", StartProcess.NewSaveFolder());
        var levels = new GameLevelData();
        levels.UnlockLevel("Level_2");
        var container = new SaveDataContainer("GameSaveFiles/SaveFilesPathManifest.json");
        container.AddData(new SaveData("GameLevelDataName", levels));
        container.SaveAllData();

        // A fresh container reads what SaveAllData wrote; Level_3 was never unlocked, so it must
        // stay locked.
        var loaded = new SaveDataContainer("GameSaveFiles/SaveFilesPathManifest.json").GetData<GameLevelData>("GameLevelDataName");
        Assert.True(loaded.JudgeIsUnlock("Level_2"));
        Assert.False(loaded.JudgeIsUnlock("Level_3"));
    }
}

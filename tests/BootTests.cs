using System;
using System.IO;
using GARMERO.Frame;
using GARMERO.GameProgress;
using UnityEngine;
using Xunit;

// J1: the start object boots the game from the launcher level to the menu level, and quitting saves. While the launcher is
// the current level, GameMessageManager holds the game's messages back.
public class BootTests
{
    [Fact]
    public void BootReachesTheMenuLevelAndQuitSaves()
    {
        // A fresh folder per run, set before Boot, so the file checked at the end can only come
        // from this run's quit.
        var saveFolder = Path.Combine(Path.GetTempPath(), "welvavel-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saveFolder);

        Player.Boot(Player.FindAssets());
        Assert.Equal(GameState.Running, GameEntryBase.Instance.GameState);
        Assert.Equal("MenuLevel", LevelManager.Instance.NowLevel.name);

        var menu = LevelManager.Instance.NowLevel;
        // Makes the launcher current by hand to check the hold-back; the menu level is put back
        // below.
        LevelManager.Instance.NowLevel = LevelManager.Instance.EnterLevel;
        Assert.Equal(SceneType.Launcher, LevelManager.Instance.NowLevel.sceneType);
        GameMessageManager.Instance.Show(new NormalTips("held", 1));
        FrameLoop.Run(5);
        // Five frames on, the tip is still held back.
        Assert.Null(GameObject.Find("ImportantObjects/UI Form Instances/Tips"));
        LevelManager.Instance.NowLevel = menu;
        FrameLoop.Run(5);
        // Once the menu is current again, the held tip shows.
        Assert.Equal("held", GameObject.Find("ImportantObjects/UI Form Instances/Tips/Content").GetComponent<TMPro.TMP_Text>().text);

        Player.Quit();
        Assert.True(File.Exists(Path.Combine(saveFolder, "GameSaveFiles", "SaveFilesPathManifest.json")));
    }

    [Fact]
    public void TheQuitButtonQuitsWithNoFrameAfter()
    {
        var output = StartProcess.Run(StartProcess.NewSaveFolder(), "click ImportantObjects/UI Form Instances/MenuMain/Root_Menu/Button_Quit", "run 5");
        Assert.Contains("clicked Button_Quit", output);
        Assert.DoesNotContain("[exception]", output); // no frame runs after the quit, with the managers let go
    }
}

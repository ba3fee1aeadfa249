using Xunit;

// J7: a settings slider or toggle changes GameSetting, its listeners apply it, and it is still there after a restart.
public class SettingsTests
{
    const string Menu = "ImportantObjects/UI Form Instances/SettingMenu/";

    [Fact]
    public void SliderAndToggleChangesAreAppliedAndKeptAfterARestart()
    {
        var saves = StartProcess.NewSaveFolder();
        // The first run changes the settings and confirms them. Later runs are new processes that
        // read them back from the same save folder.
        StartProcess.Run(saves,
            "click ImportantObjects/UI Form Instances/MenuMain/Root_Menu/Button_Setting", "run 30",
            "mouse 1060 740", "run 1", "click " + Menu + "Bgm/Slider",        // three quarters across the music slider
            "mouse 760 580", "run 1", "click " + Menu + "GameFrame/Slider",   // the frame slider's left end
            "click " + Menu + "ShowControlInfo", "click " + Menu + "Confirm", "run 30");

        var settings = StartProcess.Run(saves, "click ImportantObjects/UI Form Instances/MenuMain/Root_Menu/Button_Setting", "run 30", "look");
        Assert.Contains(Menu + "Bgm/Slider (960.00, 740.00, 0.00) value 0.75", settings);
        Assert.Contains(Menu + "GameFrame/Slider (960.00, 580.00, 0.00) value 30", settings);
        Assert.Contains("Application.targetFrameRate = 30", settings); // the saved rate, applied as the game starts
        // One click on the toggle leaves it off after the restart, so it started on.
        Assert.Contains(Menu + "ShowControlInfo (960.00, 500.00, 0.00) on False", settings);

        // A third run enters level 1, where the music plays at the saved 0.75.
        var level = StartProcess.Run(saves,
            "click ImportantObjects/UI Form Instances/MenuMain/Root_Menu/Button_Challenge", "run 5",
            "click ImportantObjects/UI Form Instances/MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 60");
        Assert.Contains("MasterAudio play 'grasswalk' volume 0.75", level);
    }
}

using Xunit;

// J27: a message box shows its text and closes by itself when its time is up (the custom-button menu's save box).
public class HudTests
{
    [Fact]
    public void MessageBoxShowsAndClosesByItself()
    {
        const string Forms = "ImportantObjects/UI Form Instances/";
        var output = StartProcess.Run(StartProcess.NewSaveFolder(),
            "click " + Forms + "MenuMain/Root_Menu/Button_Setting", "run 30", "click " + Forms + "SettingMenu/CustomButton", "run 60",
            "click " + Forms + "CustomMenu/SaveConfirm", "run 1", "look", "run 150", "look");
        // Piece 0 is the output before the first look, so looks[1] is taken after "run 1" and
        // looks[2] is 150 frames later.
        var looks = output.Split("\n/GameEntryMono ");
        Assert.Contains("/" + Forms + "MessageBox/Content (960.00, 540.00, 0.00) text \"保存成功!\"", looks[1]);
        Assert.DoesNotContain("/" + Forms + "MessageBox/", looks[2]);
    }
}

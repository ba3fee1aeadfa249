using System.IO;
using Xunit;

// J28: on a phone build (the entry's EditorMode off) the Android panel's joystick and buttons drive the player, and the
// layout edited in the custom-button menu is saved and loaded in the next level.
public class AndroidTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";

    static readonly System.Lazy<string> Phone = new System.Lazy<string>(PhoneAssets);

    static string PhoneAssets() => StartProcess.AssetsWith("GameEntry.json", "\"EditorMode\": true", "\"EditorMode\": false");

    static readonly string[] EnterLevel1 =
    {
        "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
        "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200", "look"
    };

    [Fact]
    public void JoystickMovesAndTheButtonsJumpAndFire()
    {
        var output = StartProcess.RunWithAssets(Phone.Value, WeaponTests.SaveWithWeapons(), System.Linq.Enumerable.ToArray(
            System.Linq.Enumerable.Concat(EnterLevel1, new[]
            {
                "mouse 300 260", "run 1", "press " + Forms + "AndroidUI/JoystickLeft/Handle", "mouse 400 260", "run 60", "look",
                "release", "run 5", "press " + Forms + "AndroidUI/Jump/Icon", "run 10", "look", "release",
                "press " + Forms + "AndroidUI/Fire/Icon", "run 30", "release"
            })));
        var x = System.Text.RegularExpressions.Regex.Matches(output, @"^/Player \((-?[\d.]+), (-?[\d.]+),", System.Text.RegularExpressions.RegexOptions.Multiline);
        Assert.True(float.Parse(x[1].Groups[1].Value) > float.Parse(x[0].Groups[1].Value) + 3f, "the joystick walks right");
        Assert.True(float.Parse(x[2].Groups[2].Value) > 0.3f, "the jump button jumps");
        Assert.Contains("MasterAudio play 'pea_shoot'", output);
    }

    [Fact]
    public void EditedLayoutIsSavedAndLoadedInTheLevel()
    {
        var phone = Phone.Value;
        var saves = StartProcess.NewSaveFolder();
        StartProcess.RunWithAssets(phone, saves,
            "click " + Forms + "MenuMain/Root_Menu/Button_Setting", "run 30", "click " + Forms + "SettingMenu/CustomButton", "run 60",
            "mouse 1520 340", "run 1", "press " + Forms + "AndroidUI/Fire", "mouse 1200 600", "run 5", "release", "run 2",
            "click " + Forms + "CustomMenu/SaveConfirm", "run 10");
        var level = StartProcess.RunWithAssets(phone, saves, EnterLevel1);
        Assert.Contains("/" + Forms + "AndroidUI/Fire (1200.00, 600.00, 0.00)", level);
    }
}

using System.IO;
using Xunit;

// J28, J7: on a phone build (the entry's EditorMode off) the Android panel's joystick and buttons drive the player, and the
// layout edited in the custom-button menu is saved and loaded in the next level, where its aim toggles take effect.
public class AndroidTests
{
    /// <summary>
    /// The trailing slash matters: paths are built by appending the form's name straight after it.
    /// </summary>
    const string Forms = "ImportantObjects/UI Form Instances/";

    /// <summary>
    /// Built at most once per test process and shared by both tests, so the edited asset copy is
    /// made a single time.
    /// </summary>
    static readonly System.Lazy<string> Phone = new System.Lazy<string>(PhoneAssets);

    /// <summary>
    /// The search text must match GameEntry.json exactly, spacing included, for the phone switch to
    /// take.
    /// </summary>
    static string PhoneAssets() => StartProcess.AssetsWith("GameEntry.json", "\"EditorMode\": true", "\"EditorMode\": false");

    /// <summary>
    /// The closing look gives the first "/Player" and ShootPoint lines that the tests below index
    /// as [0].
    /// </summary>
    static readonly string[] EnterLevel1 =
    {
        "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
        "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200", "look"
    };

    [Fact]
    public void JoystickMovesAndTheButtonsJumpAndFire()
    {
        // The mouse is placed before each press so the press lands there; moving it 100 pixels
        // right while holding the handle pushes the joystick right for 60 frames.
        var output = StartProcess.RunWithAssets(Phone.Value, WeaponTests.SaveWithWeapons(), System.Linq.Enumerable.ToArray(
            System.Linq.Enumerable.Concat(EnterLevel1, new[]
            {
                "mouse 300 260", "run 1", "press " + Forms + "AndroidUI/JoystickLeft/Handle", "mouse 400 260", "run 60", "look",
                "release", "run 5", "press " + Forms + "AndroidUI/Jump/Icon", "run 10", "look", "release",
                "press " + Forms + "AndroidUI/Fire/Icon", "run 30", "release"
            })));
        // One match per look: [0] on entering, [1] after the walk, [2] ten frames into the jump.
        // Multiline lets ^ anchor each line, and the " (" after "/Player" keeps child paths out.
        var x = System.Text.RegularExpressions.Regex.Matches(output, @"^/Player \((-?[\d.]+), (-?[\d.]+),", System.Text.RegularExpressions.RegexOptions.Multiline);
        Assert.True(float.Parse(x[1].Groups[1].Value) > float.Parse(x[0].Groups[1].Value) + 3f, "the joystick walks right");
        // The height is checked only against 0.3, ten frames after the jump press.
        Assert.True(float.Parse(x[2].Groups[2].Value) > 0.3f, "the jump button jumps");
        // The fire button is checked only by its shot sound.
        Assert.Contains("MasterAudio play 'pea_shoot'", output);
    }

    [Fact]
    public void EditedLayoutAndAimTogglesAreSavedAndTakeEffectInTheLevel()
    {
        // In the custom-button menu the AimFire button is dragged to (1200, 600) and both aim toggles are turned on:
        // aim-and-shoot hides the fire button, screen aim the right joystick, there and in the level. In the level a touch
        // on the Aim area left of the player turns its aim there, and AimFire shoots.
        var phone = Phone.Value;
        // Both runs share this save folder, so the layout saved in the menu run is the one the
        // level run loads.
        var saves = WeaponTests.SaveWithWeapons();
        var menu = StartProcess.RunWithAssets(phone, saves,
            "click " + Forms + "MenuMain/Root_Menu/Button_Setting", "run 30", "click " + Forms + "SettingMenu/CustomButton", "run 60",
            "mouse 1520 520", "run 1", "press " + Forms + "AndroidUI/AimFire", "mouse 1200 600", "run 5", "release", "run 2",
            "click " + Forms + "CustomMenu/AimAndShoot", "click " + Forms + "CustomMenu/ScreeAim", "look",
            "click " + Forms + "CustomMenu/SaveConfirm", "run 10");
        // Jump being listed shows the panel was printed at all, so the two absences below cannot
        // pass on empty output; the trailing space keeps child paths from matching.
        Assert.Contains("/" + Forms + "AndroidUI/Jump ", menu);
        Assert.DoesNotContain("/" + Forms + "AndroidUI/Fire ", menu);
        Assert.DoesNotContain("/" + Forms + "AndroidUI/JoystickRight ", menu);
        var level = StartProcess.RunWithAssets(phone, saves, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(EnterLevel1, new[]
        {
            "mouse 300 540", "run 1", "press " + Forms + "AndroidUI/Aim/Area", "run 10", "look", "release", "run 5",
            "press " + Forms + "AndroidUI/AimFire/Icon", "run 30", "release"
        })));
        // The exact dragged position shows the layout was saved and loaded, not rebuilt from
        // defaults.
        Assert.Contains("/" + Forms + "AndroidUI/AimFire (1200.00, 600.00, 0.00)", level);
        Assert.DoesNotContain("/" + Forms + "AndroidUI/Fire ", level);
        Assert.DoesNotContain("/" + Forms + "AndroidUI/JoystickRight ", level);
        // A ShootPoint x past the player's x means facing right; [0] is from entering, [1] from
        // the look while the Aim area is pressed.
        var facing = System.Text.RegularExpressions.Regex.Matches(level, @"^/Player/Spine/Body/Arm/ShootPoint \((-?[\d.]+),", System.Text.RegularExpressions.RegexOptions.Multiline);
        var player = System.Text.RegularExpressions.Regex.Matches(level, @"^/Player \((-?[\d.]+),", System.Text.RegularExpressions.RegexOptions.Multiline);
        Assert.True(float.Parse(facing[0].Groups[1].Value) > float.Parse(player[0].Groups[1].Value), "aims right before");
        Assert.True(float.Parse(facing[1].Groups[1].Value) < float.Parse(player[1].Groups[1].Value), "the touch turns the aim left");
        Assert.Contains("MasterAudio play 'pea_shoot'", level);
    }
}

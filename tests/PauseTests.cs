using System.Text.RegularExpressions;
using Xunit;

// J5: the cancel key pauses the level (time and the player's input stop: no move, no shot, a second Escape leaves the
// pause open) and the pause menu's resume restores both.
public class PauseTests
{
    [Fact]
    public void CancelKeyPausesAndResumeRestores()
    {
        const string Forms = "ImportantObjects/UI Form Instances/";
        var output = StartProcess.Run(WeaponTests.SaveWithWeapons(),
            "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
            "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200", "look",
            "key down Escape", "run 2", "key up Escape", "button down left", "key down D", "run 30", "key up D", "button up left",
            "key down Escape", "run 2", "key up Escape", "run 2", "look",
            "click " + Forms + "Pause/Confirm", "key down D", "run 30", "key up D", "look");
        // The player's x comes from the three looks: before the pause, while paused, and after
        // resume.
        var x = Regex.Matches(output, @"^/Player \((-?[\d.]+),", RegexOptions.Multiline);
        Assert.Contains("/" + Forms + "Pause/Confirm", ZombieTests.Looks(output)[1]);
        Assert.DoesNotContain("play 'pea_shoot'", output);
        // An unchanged x while paused, together with no pea shot, shows input stopped.
        Assert.Equal(x[0].Groups[1].Value, x[1].Groups[1].Value);
        // The invariant culture makes "." parse the same in every locale; more than 1 unit after
        // 30 frames of D shows movement is back.
        Assert.True(float.Parse(x[2].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) >
                    float.Parse(x[1].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) + 1f);
    }
}

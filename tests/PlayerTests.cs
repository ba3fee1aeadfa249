using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// J8, J9, J29: the player moves, runs, jumps, rushes and the camera follows, from typed input in level 1.
public class PlayerTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";

    // Plays level 1 (on a new save, or on the one given) with these input lines; each `look` gives one (x, y) of the
    // object at that path.
    static (float x, float y)[] Positions(string path, params string[] lines) => PositionsOn(StartProcess.NewSaveFolder(), path, lines);

    /// <summary>
    /// The first look comes after the 200 frames that load level 1, so index 0 is where the player
    /// starts. Each `look` in the lines adds one more entry, in order.
    /// </summary>
    static (float x, float y)[] PositionsOn(string save, string path, params string[] lines)
    {
        var output = StartProcess.Run(save, new[]
        {
            "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
            "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200", "look"
        }.Concat(lines).ToArray());
        Assert.DoesNotContain("[exception]", output);
        // The pattern is anchored at the line start and needs " (" right after the path. A child
        // such as "/Player/Shadow" therefore never matches. Parsing uses the invariant culture so
        // the printed decimal point reads the same on every machine.
        return Regex.Matches(output, "^" + Regex.Escape(path) + @" \((-?[\d.]+), (-?[\d.]+), ", RegexOptions.Multiline)
            .Select(m => (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
            .ToArray();
    }

    [Fact]
    public void WalkRunAndJump()
    {
        var p = Positions("/Player",
            "key down A", "run 30", "key up A", "look",
            "key down LeftShift", "run 90", "look", "key down A", "run 30", "key up A", "key up LeftShift", "look",
            "key down Space", "run 10", "look", "key up Space", "run 60", "look");
        // Both lines move left (A), so start minus end is a positive distance. The run is measured
        // from the look taken after 90 frames of LeftShift alone.
        float walk = p[0].x - p[1].x, run = p[2].x - p[3].x;
        Assert.True(walk > 1f, "walks left: " + walk);
        Assert.True(run > walk * 1.2f, $"runs faster ({run}) than it walks ({walk})");
        Assert.True(p[4].y > 0.3f, "leaves the ground");
        // Precision 1: after 60 frames the player is back at y = 0 to one decimal.
        Assert.Equal(0f, p[5].y, 1);
    }

    [Fact]
    public void RushMovesOnItsArcAndWaitsForItsCooldown()
    {
        // with a weapon in hand, which changes camp with the player
        var p = PositionsOn(WeaponTests.SaveWithWeapons(), "/Player",
            "key down LeftShift", "run 10", "look", "key up LeftShift", "run 30", "look",
            "key down LeftShift", "run 10", "look", "key up LeftShift", "run 60",
            "key down LeftShift", "run 10", "look");
        Assert.True(p[1].y > 0.3f, "rises on the arc");
        Assert.True(System.Math.Abs(p[2].x - p[0].x) > 2f, "moves along the rush");
        Assert.Equal(0f, p[2].y, 1);
        // A second LeftShift press 30 frames after the first rush leaves x unchanged to one
        // decimal.
        Assert.Equal(p[2].x, p[3].x, 1); // within the cooldown: no rush
        // After 60 more frames the same key moves more than 2 units.
        Assert.True(System.Math.Abs(p[4].x - p[3].x) > 2f, "rushes again after the cooldown");
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        var player = Positions("/Player", "key down D", "run 120", "key up D", "run 60", "look");
        var camera = Positions("/Camera", "key down D", "run 120", "key up D", "run 60", "look");
        Assert.True(player[1].x - player[0].x > 4f);
        // Precision 0: the camera x matches the player's x only to the whole unit.
        Assert.Equal(player[1].x, camera[1].x, 0);
    }
}

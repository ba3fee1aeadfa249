using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// J8, J10, J11: the player's weapons from its saved bag (pea shooter, shotgun, sniper, shovel, throwing axe): fire and
// reload, aim, switch weapon, melee, throw; from typed input in level 1.
public class WeaponTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";

    // A save whose RoleData bag holds the five weapons; Logic_Player equips the first one from the bag.
    internal static string SaveWithWeapons() => ZombieTests.Save(true);

    static string Play(params string[] lines) => PlayOn(SaveWithWeapons(), lines);

    static string PlayOn(string save, params string[] lines)
    {
        // The pointer at x = 1500 is placed before the test's lines, so unaimed shots go the way
        // it sets.
        var output = StartProcess.Run(save, new[]
        {
            "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
            "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200", "mouse 1500 540"
        }.Concat(lines).ToArray());
        Assert.DoesNotContain("[exception]", output);
        return output;
    }

    static int Count(string text, string pattern) => Regex.Matches(text, pattern, RegexOptions.Multiline).Count;

    /// <summary>
    /// The path is not escaped here, so callers may pass a pattern such as
    /// "(?:/LogicRoot)?/PeaBullet".
    /// </summary>
    static (float x, float y)[] Positions(string output, string path) =>
        Regex.Matches(output, "^" + path + @" \((-?[\d.]+), (-?[\d.]+), ", RegexOptions.Multiline)
            .Select(m => (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
            .ToArray();

    [Fact]
    public void FireEmptiesTheMagazineAndReloadRefillsIt()
    {
        var output = Play("mouse 300 540", "run 1", "button down left", "run 10", "look", "run 10", "look", "run 220", "button up left",
            "look", "key down R", "run 5", "key up R", "run 60", "button down left", "run 10", "button up left");
        // The third look comes after 240 frames of holding fire and before R. Shots before it show
        // how many the magazine holds.
        var beforeReload = Regex.Matches(output, @"^/Player \(", RegexOptions.Multiline)[2].Index; // the third look
        // Holding fire 240 frames gives exactly 6 shots, so no reload happens without R.
        Assert.Equal(6, Count(output.Substring(0, beforeReload), "^MasterAudio play 'pea_shoot'")); // the magazine holds 6
        Assert.True(Count(output.Substring(beforeReload), "^MasterAudio play 'pea_shoot'") >= 1, "fires again after R");
        // With the pointer at x = 300, the pea flies left, so its x falls between the first two
        // looks.
        var bullet = Positions(output, "(?:/LogicRoot)?/PeaBullet");
        Assert.True(bullet[0].x - bullet[1].x > 2f, "the bullet flies");
    }

    // The arm turns toward the pointer (the skeleton's IK on the aim bone): level 1's iron-hat zombie at x = 6 takes, from
    // x = 2.65 (a step right of where the player walks in), a shot aimed level on its body and one aimed a little up on its hat.
    [Fact]
    public void AShotAimedUpHitsHigherThanALevelOne()
    {
        var output = Play("key down D", "run 11", "key up D", "run 2", "button down left", "run 1", "button up left", "run 30",
            "mouse 1500 650", "run 60", "button down left", "run 1", "button up left", "run 30");
        // Each piece holds what followed one shot up to the next. Only the first hit sound in a
        // piece is matched.
        var shots = output.Split("play 'pea_shoot'").Skip(1).ToArray(); // a pea may fly on through what it hit
        Assert.Equal(new[] { "zombie", "iron" }, shots.Select(s => Regex.Match(s, "play '(zombie|iron)_hit'").Groups[1].Value));
    }

    [Fact]
    public void ExchangeKeysSwitchTheWeaponAndTheShovelSwings()
    {
        var output = Play("look", "key down Digit2", "run 2", "key up Digit2", "run 5", "look",
            "key down Digit1", "run 2", "key up Digit1", "run 5", "key down Digit1", "run 2", "key up Digit1", "run 5",
            "key down Digit1", "run 2", "key up Digit1", "run 5", "look", "button down right", "run 40", "button up right", "run 30");
        // The three looks show the weapon at the start, after Digit2, and after three Digit1
        // presses.
        var weapons = Regex.Matches(output, @"^/Player/Spine/Body/Weapon/(\w+) ", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(new[] { "PeaShooterWeapon", "ShotGunWeapon", "ShovelWeapon" }, weapons);
        Assert.Contains("MasterAudio play 'shovel_swing'", output);
    }

    // J29: with the sniper first in the bag, the player takes it as the level starts (the camera is there before it), and
    // the view opens at the base size 4 and widens toward 4 + 3.
    [Fact]
    public void TheSniperFirstInTheBagWidensTheViewFromItsBase()
    {
        var save = SaveWithWeapons();
        var manifest = System.IO.Path.Combine(save, "GameSaveFiles", "SaveFilesPathManifest.json");
        // The two names trade places through the temporary "Items/First". Two direct replaces
        // would leave both entries as one name.
        System.IO.File.WriteAllText(manifest, System.IO.File.ReadAllText(manifest).Replace("Items/PeaShooter", "Items/First")
            .Replace("Items/Sniper", "Items/PeaShooter").Replace("Items/First", "Items/Sniper"));
        var size = Regex.Matches(PlayOn(save, "look", "run 600", "look"), @"^/Camera \(.*\) size ([\d.]+)$", RegexOptions.Multiline)
            .Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
        // Opens near the base size 4.
        Assert.InRange(size[0], 4f, 5f);
        // Later it is at least 1 wider and at most 4 + 3 = 7.
        Assert.InRange(size[1], size[0] + 1f, 7f);
    }

    // The throw-charge state's "charge" curve rises while the right button is held; the throw flies as far as it was charged.
    [Fact]
    public void AShortAndALongChargeThrowTheAxeToDifferentDistances()
    {
        // Each call starts a new game. Digit1 takes the axe; exactly one look shows it in hand,
        // and two looks show it thrown.
        float Landed(int frames)
        {
            var output = Play("key down Digit1", "run 2", "key up Digit1", "run 5", "look",
                "button down right", "run " + frames, "button up right", "run 15", "look", "run 90", "look");
            Assert.Single(Positions(output, "/Player/Spine/Body/Weapon/ThrowingAxeWeapon"));
            var axe = Positions(output, "/ThrowingAxeWeapon");
            Assert.Equal(2, axe.Length);
            Assert.True(axe[1].x > axe[0].x + 1f, "flies forward");
            // Lying within 0.3 of y = 0.
            Assert.InRange(axe[1].y, 0f, 0.3f); // on the ground
            return axe[1].x;
        }

        // A 100-frame charge must land more than 3 units past a 10-frame one.
        Assert.True(Landed(100) > Landed(10) + 3f, "the long charge throws farther");
    }

    // Logic_StreightBullet's ground ray looks on layer 3, where the grounds lie: a pea shot down stops there.
    [Fact]
    public void APeaShotIntoTheGroundStopsThereWithTheGroundImpact()
    {
        // A pointer low and right of centre aims the shot down into the ground.
        var output = Play("mouse 1200 150", "run 1", "button down left", "run 1", "button up left", "run 40", "look");
        Assert.Contains("MasterAudio play 'hit_ground'", output);
        // No pea is ever seen a unit or more below the ground.
        Assert.All(Positions(output, "(?:/LogicRoot)?/PeaBullet"), p => Assert.True(p.y > -1f, "the pea went into the ground"));
    }
}

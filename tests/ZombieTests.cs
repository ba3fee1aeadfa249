using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// J18, J20, J21, J24: zombies from typed input. Level 3, left of the start: a ZombieSpawnInRange at x = -8 (wakes when the
// player is within 3) and a PlayerWalkInTrigger at x = -4 whose CharactorSpawner puts a jumping zombie at x = -14;
// level 2: an arena at x = 13..39 (CameraLimmitArea, ZombieSpawnHuge with two wave points). Level 3 also drops a coin
// (GroundItemSpawner, x = 3) and a random sun or coin (LogicSpawnRandom, x = 5) on entering. Zombies see, hear and
// chase the player, bite it (its hearts fall) and drop staggered suns on death, which fly to a player with SunHand.
public class ZombieTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";
    /// <summary>
    /// The first level button has no index in its path, while later ones carry [level].
    /// </summary>
    static string[] Enter(int level) => new[]
    {
        "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
        "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton" + (level > 1 ? "[" + level + "]" : ""), "run 200"
    };

    // A save where levels 1 to 4 are open and, with weapons, the bag holds the pea shooter and the others (as WeaponTests seeds it)
    // and the player has these skills (SunHand 2).
    internal static string Save(bool weapons, int skill = 0)
    {
        var folder = StartProcess.NewSaveFolder();
        Directory.CreateDirectory(Path.Combine(folder, "GameSaveFiles"));
        // There are five items, as WeaponTests seeds them.
        var items = string.Join(",", new[] { "PeaShooter", "ShotGun", "Sniper", "Shovel", "ThrowingAxe" }.Select(n =>
            "{\"$type\":\"GARMERO.Item.ActiveEquipmentItemData, Assembly-CSharp\",\"savedItemData\":{\"guid\":\"Resources/Items/" + n +
            "\"},\"_bodyPoint\":\"RightWeaponPos\",\"_health\":1}"));
        // The five items plus three nulls fill the eight container slots.
        var player = weapons
            ? "{\"key\":\"Player\",\"data\":{\"$type\":\"RoleData, Assembly-CSharp\",\"skill\":" + skill + ",\"_bagitems\":{\"_inventoryCount\":8,\"_inventory\":{\"containerCount\":8,\"container\":[" + items + ",null,null,null]}}}},"
            : "";
        // Only levels 1 to 4 are unlocked.
        File.WriteAllText(Path.Combine(folder, "GameSaveFiles", "SaveFilesPathManifest.json"),
            "{\"$type\":\"GARMERO.Data.SaveDataContainer, Assembly-CSharp\",\"saveFiles\":[" + player +
            "{\"key\":\"GameLevelDataName\",\"data\":{\"$type\":\"GameLevelData, Assembly-CSharp\",\"_unlockSceneName\":[\"Level_1\",\"Level_2\",\"Level_3\",\"Level_4\"]}}]}");
        return folder;
    }

    internal static string Play(string saves, int level, params string[] lines)
    {
        var output = StartProcess.Run(saves, Enter(level).Concat(lines).ToArray());
        // Any logged exception fails the test.
        Assert.DoesNotContain("[exception]", output);
        return output;
    }

    // The looks of the output, each as its text.
    internal static string[] Looks(string output) => Regex.Split(output, @"(?=^/GameEntryMono )", RegexOptions.Multiline).Skip(1).ToArray();

    /// <summary>
    /// The optional [n] suffix matches same-named objects. The invariant culture matches the dot
    /// decimals in the output. Only x and y are taken.
    /// </summary>
    internal static (float x, float y)[] Positions(string look, string path) =>
        Regex.Matches(look, "^" + path + @"(?:\[\d+\])? \((-?[\d.]+), (-?[\d.]+), ", RegexOptions.Multiline)
            .Select(m => (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
            .ToArray();

    static int Hearts(string look) => Regex.Matches(look, @"/BloodShow/Container/BloodIcon(?:\[\d+\])? ").Count;

    [Fact]
    public void ZombiesSpawnNearThePlayerWalkToItAndBite()
    {
        // The player walks left for 120 frames and waits 150 before the first look. The second
        // look comes 720 frames (12 s) later.
        var looks = Looks(Play(Save(false), 3, "key down A", "run 120", "key up A", "run 150", "look", "run 720", "look"));
        var player = Positions(looks[0], "/Player")[0].x;
        Assert.Contains(Positions(looks[0], "/NormalZombie"), z => player - z.x > 8f); // spawned out of view, left
        Assert.Contains("/ItemGround (3.00, 0.30, ", looks[0]); // the GroundItemSpawner's coin, on the ground
        Assert.Contains("/ItemGround[2] (5.00, 0.30, ", looks[0]); // the LogicSpawnRandom's pick
        // The player's x is taken from the first look; it stands still after key up.
        Assert.True(Positions(looks[1], "/NormalZombie").Count(z => System.Math.Abs(z.x - player) < 1.5f) >= 2, looks[1]);
        // At most four heart icons are left.
        Assert.InRange(Hearts(looks[1]), 0, 4);
    }

    [Fact]
    public void AJumpingZombieCatchesThePlayerThroughItsSkill()
    {
        // 60 rounds of "run 5" and "look": 300 frames, with a look every 5.
        var lines = new[] { "key down A", "run 90", "key up A" }.Concat(Enumerable.Repeat(new[] { "run 5", "look" }, 60).SelectMany(l => l)).ToArray();
        var output = Play(Save(false), 3, lines);
        Assert.Contains("MasterAudio play 'zombie_jump'", output);
        var looks = Looks(output);
        var player = Positions(looks[0], "/Player")[0].x;
        // Single: each look must show exactly one zombie, the jumping one.
        var zombie = looks.Select(l => Positions(l, "/NormalZombie").Single()).ToArray();
        Assert.True(zombie[0].x < player - 8f, "spawned at x = -14");
        Assert.Contains(zombie, z => z.y > 0.5f); // in the air
        Assert.InRange(zombie.Last().x, player - 0.8f, player + 0.8f); // caught: on the player
        Assert.InRange(Hearts(looks.Last()), 0, 4);
    }

    [Fact]
    public void KilledZombiesDropSunsOneAfterAnother()
    {
        var looks = Looks(Play(Save(true), 3, "mouse 300 500", "key down A", "run 120", "key up A", "run 200",
            "button down left", "run 400", "button up left", "look"));
        var suns = Positions(looks[0], "/SunGround");
        Assert.True(suns.Length >= 3, looks[0]);
        // One zombie's suns share an exact x, so they are grouped by it.
        var drop = suns.GroupBy(s => s.x).First(g => g.Count() >= 3).Select(s => s.y).ToArray();
        Assert.True(drop.Distinct().Count() > 1, looks[0]); // staggered by 0.01 s: the last rose from a later frame than the first
    }

    [Fact]
    public void TheArenaWallsHoldThePlayerUntilTheWaveIsCleared()
    {
        // Save(true, 2) gives the player SunHand 2, so that the suns fly to it.
        var output = Play(Save(true, 2), 1, "key down D", "run 300", "key up D", "run 10", "click " + Forms + "GamePass/NextLevel", "run 200",
            "key down D", "run 330", "key up D", "run 60", "key down A", "run 200", "key up A", "look",
            "mouse 1500 500", "run 1", "button down left", "run 600", "button up left", "key down A", "run 300", "key up A", "look");
        var looks = Looks(output);
        Assert.Contains("/Level_2_Prefab/Arena/LeftWall ", looks[0]);
        Assert.InRange(Positions(looks[0], "/Player")[0].x, 17f, 33f); // held inside
        Assert.All(Positions(looks[0], "/NormalZombie"), z => Assert.InRange(z.x, 17f, 33f)); // with the wave, both points inside
        // Exactly the wave's two zombies die.
        Assert.Equal(2, Regex.Matches(output, "MasterAudio play 'zombie_die'").Count);
        Assert.DoesNotContain("/Level_2_Prefab/Arena/LeftWall ", looks[1]);
        Assert.True(Positions(looks[1], "/Player")[0].x < 12f, "released after the wave");
        int Sun(string look) => int.Parse(Regex.Match(look, @"/SunShow/Amount \(.*\) text ""(\d+)""").Groups[1].Value);
        Assert.Equal(150, Sun(looks[1]) - Sun(looks[0])); // the two zombies' six suns flew to the SunHand, 25 each
    }
}

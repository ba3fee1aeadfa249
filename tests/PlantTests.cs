/*
 * Plays level 1 in a fresh process from save files the tests write themselves, then checks
 * pickups, equipment, flower skills and treasures against the printed scene dumps and the manifest
 * the game writes back. Save builds the manifest with a single RoleData entry. Play clicks through
 * the menu into level 1, puts the mouse at (1500, 540) and appends the test's lines. Looks cuts
 * the output into one dump per look, and Amount reads a counter from one dump. Tests reach an
 * object by walking left for a counted number of frames with Walk, then pressing E with Pick.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// J12, J13, J23, J24: level 1 left of the start holds ground sun (x = -2), coin (-4), bag slot (-6), shotgun (-8), iron hat (-10),
// the chili and potato-mine flowers (-12, -14), the flower-pot treasure at the back (-16, z = 2.5), a sunflower (-20) and the
// sun-hand treasure (-26); a sky sun rises at the start.
public class PlantTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";
    /// <summary>
    /// E is held for two frames, then 35 frames pass before the next input.
    /// </summary>
    static readonly string[] Pick = { "key down E", "run 2", "key up E", "run 35" };

    // A save whose RoleData has these skills (SunHand 2, Flower 4), this much sun and, when given, a bag, an equipped flower
    // or an equipped armor (each at health 1: a dented iron hat).
    internal static string Save(int skill, int sun, string bag = null, string flower = null, string armor = null)
    {
        // NewSaveFolder only makes a path, so the GameSaveFiles folder is created here before the
        // manifest is written into it.
        var folder = StartProcess.NewSaveFolder();
        Directory.CreateDirectory(Path.Combine(folder, "GameSaveFiles"));
        // One ActiveEquipmentItemData entry: the guid is the item's resource path, _bodyPoint the
        // body slot, and _health is fixed at 1.
        string Item(string guid, string point, bool equiped) => "{\"$type\":\"GARMERO.Item.ActiveEquipmentItemData, Assembly-CSharp\",\"savedItemData\":{\"guid\":\"" +
            guid + "\"},\"_bodyPoint\":\"" + point + "\",\"_health\":1,\"isEquiped\":" + (equiped ? "true" : "false") + "}";
        // Skill and sun are always written; each optional key below is appended with its own
        // leading comma.
        var data = "\"skill\":" + skill + ",\"SunData\":{\"_value\":" + sun + "}";
        // With a bag given, all 8 containers of the 8-slot bag hold the same unequipped item, so
        // the bag starts full.
        if (bag != null)
            data += ",\"_bagitems\":{\"_inventoryCount\":8,\"_inventory\":{\"containerCount\":8,\"container\":[" +
                    string.Join(",", Enumerable.Repeat(Item("Resources/Items/" + bag, "RightWeaponPos", false), 8)) + "]}}";
        // A missing flower or armor becomes null and is filtered out, with the flower first when
        // both are given.
        var equips = new[] { flower != null ? Item("Resources/Plants/" + flower, "FlowerPoint", true) : null,
            armor != null ? Item("Resources/Plants/" + armor, "ArmorPoint", true) : null }.Where(e => e != null).ToArray();
        // The equip inventory has 10 containers, padded with ",null"; with a flower and an armor
        // that is 2 items and 8 nulls. With neither, no _equipItems key is written at all.
        if (equips.Length > 0)
            data += ",\"_equipItems\":{\"_inventoryCount\":10,\"_inventory\":{\"containerCount\":10,\"container\":[" +
                    string.Join(",", equips) + string.Concat(Enumerable.Repeat(",null", 10 - equips.Length)) + "]}}";
        // The manifest holds one save file under the key "Player", at the path the game reads
        // inside GAME_DATA_PATH.
        File.WriteAllText(Path.Combine(folder, "GameSaveFiles", "SaveFilesPathManifest.json"),
            "{\"$type\":\"GARMERO.Data.SaveDataContainer, Assembly-CSharp\",\"saveFiles\":[{\"key\":\"Player\",\"data\":{\"$type\":\"RoleData, Assembly-CSharp\"," + data + "}}]}");
        return folder;
    }

    static string Play(string save, params string[] lines)
    {
        var output = StartProcess.Run(save, new[]
        {
            "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
            "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200", "mouse 1500 540"
        }.Concat(lines).ToArray());
        // Every test that goes through Play fails on any printed exception, not only on its own
        // asserts.
        Assert.DoesNotContain("[exception]", output);
        return output;
    }

    /// <summary>
    /// Text before the first dump is dropped, and each element starts just after the
    /// "/GameEntryMono " marker.
    /// </summary>
    static string[] Looks(string output) => output.Split("\n/GameEntryMono ").Skip(1).ToArray();

    /// <summary>
    /// Reads N from a line such as `SunShow/Amount (...) text "N"`; if the counter is missing, the
    /// empty group makes int.Parse throw and the test fails.
    /// </summary>
    static int Amount(string look, string show) => int.Parse(Regex.Match(look, show + @"/Amount \(.*\) text ""(-?\d+)""").Groups[1].Value);

    // Walks left, then stands still for 20 frames.
    static string[] Walk(int frames) => new[] { "key down A", "run " + frames, "key up A", "run 20" };

    [Fact]
    public void PickingUpSunCoinAndABagSlotFillsRoleData()
    {
        var save = Save(0, 0);
        // Three walk-and-pick steps collect the ground sun, the coin and the bag slot in turn,
        // starting from 0 sun and 0 coins.
        var output = Play(save, Walk(90).Concat(Pick).Concat(Walk(39)).Concat(Pick).Concat(Walk(39)).Concat(Pick).Append("look").ToArray());
        var look = Looks(output).Last();
        // One ground sun gives 25 sun and one coin gives 10, counted from the empty save.
        Assert.Equal(25, Amount(look, "SunShow"));
        Assert.Equal(10, Amount(look, "CoinShow"));
        Assert.DoesNotContain("sprite bag_slot", look);
        // Whitespace is collapsed to single spaces so the regex matches however the game indents
        // the JSON.
        var saved = Regex.Replace(File.ReadAllText(Path.Combine(save, "GameSaveFiles", "SaveFilesPathManifest.json")), @"\s+", " ");
        Assert.Matches(@"""_bagitems"": \{[^}]*""containerCount"": 10", saved); // 8 + the bag slot's 2
    }

    [Fact]
    public void PickingUpAWeaponAndAnArmorEquipsThem()
    {
        // Walk(200) reaches the shotgun, then Walk(39) reaches the iron hat; both show under the
        // player's body.
        var look = Looks(Play(Save(0, 0), Walk(200).Concat(Pick).Concat(Walk(39)).Concat(Pick).Append("look").ToArray())).Last();
        Assert.Contains("/Player/Spine/Body/Weapon/ShotGunWeapon ", look);
        Assert.Contains("/Player/Spine/Body/Armor/IronHat ", look);
    }

    [Fact]
    public void AFullBagDropsThePickedWeaponAgain()
    {
        // The bag is full of pea shooters, so a dump is taken before the pick and another after
        // it.
        var looks = Looks(Play(Save(0, 0, bag: "PeaShooter"), Walk(200).Append("look").Concat(Pick).Append("look").ToArray()));
        // The player's x in the second dump is where the dropped shotgun must now lie.
        var x = Regex.Match(looks[1], @"^/Player \((-?[\d.]+),", RegexOptions.Multiline).Groups[1].Value;
        Assert.Contains(" (-8.00, 0.30, 0.00) sprite shot_gun", looks[0]);
        Assert.Contains($" ({x}, 0.30, 0.00) sprite shot_gun", looks[1]);              // dropped again where the player stands
        Assert.DoesNotContain(" (-8.00, 0.30, 0.00) sprite shot_gun", looks[1]);
        Assert.DoesNotContain("ShotGunWeapon", looks[1]);
    }

    [Fact]
    public void TheChiliSpendsSunAndBurnsTheZombie()
    {
        // Skill 6 holds both Flower (4) and SunHand (2); F uses the equipped chili with 10 sun to
        // spend.
        var output = Play(Save(6, 10, flower: "ChiliFlowerItem"), "look", "key down F", "run 2", "key up F", "run 120", "look");
        var looks = Looks(output);
        Assert.Contains("/Player/Spine/Body/FlowerPot/ChiliFlower ", looks[0]);
        Assert.Contains("/IronHatZombie (", looks[0]);
        Assert.True(Amount(looks[1], "SunShow") < Amount(looks[0], "SunShow"), "spends sun");
        Assert.Contains("/Fx_fire (", looks[1]);
        Assert.Contains("MasterAudio play 'zombie_die'", output);
        // A dead iron-hat zombie loses its hat from its head, and the hat shows as a separate
        // IronHatGround object.
        Assert.DoesNotContain("/IronHatZombie/Body/Head/Armor/IronHat ", looks[1]);       // dead: its hat fell
        Assert.Contains("/IronHatGround (", looks[1]);
    }

    [Fact]
    public void SunflowerSunsReachThePlayerWithSunHand()
    {
        // Skill 2 is SunHand only; the walk brings the player near the sunflower, and 300 more
        // frames let its suns arrive.
        var output = Play(Save(2, 0), Walk(300).Concat(new[] { "look", "run 300", "look" }).ToArray());
        var looks = Looks(output);
        Assert.Contains("/SunBoom (-20.00, ", looks[0]);
        Assert.True(Amount(looks[1], "SunShow") > Amount(looks[0], "SunShow"), "the sunflower's suns add sun");
    }

    [Fact]
    public void TheTreasureGrantsSunHandAndPassesTheLevel()
    {
        var save = Save(0, 0);
        // Walk(600) carries the player to the sun-hand treasure, and taking it passes the level.
        var output = Play(save, Walk(600).Append("run 120").ToArray());
        Assert.Contains("MasterAudio play 'treasure_get'", output);
        Assert.Contains("load scene Level_2", output);
        // Skill goes from 0 to 2 in the written save.
        Assert.Matches(@"""skill"": 2\b", File.ReadAllText(Path.Combine(save, "GameSaveFiles", "SaveFilesPathManifest.json")));
    }

    [Fact]
    public void AfterTheFlowerTreasureAPickedFlowerIsThrown()
    {
        // A folder with no manifest starts the game without the flower skill.
        var save = StartProcess.NewSaveFolder();
        // Leaving through the pause menu's ToMainMenu and choosing the level button again returns
        // to level 1, this time with the flower skill.
        var output = Play(save, Walk(74).Concat(Pick).Concat(new[] { "look", "key down A", "run 275", "key up A", "key down W", "run 60", "key up W", "run 120",
            "key down Escape", "run 2", "key up Escape", "run 10", "click " + Forms + "Pause/ToMainMenu", "run 200",
            "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5", "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200",
            "key down A", "run 220", "key up A", "run 20" }).Concat(Pick).Concat(new[] { "run 100", "key down F", "run 2", "key up F", "run 120", "look" }).ToArray());
        var looks = Looks(output);
        Assert.DoesNotContain("/Player/Spine/Body/FlowerPot ", looks[0]);                   // no flower skill yet: the pot is hidden
        Assert.Contains("MasterAudio play 'treasure_get'", output);
        Assert.Contains("load scene Level_2", output);
        // Skill 4 is the Flower skill that the flower-pot treasure grants.
        Assert.Matches(@"""skill"": 4\b", File.ReadAllText(Path.Combine(save, "GameSaveFiles", "SaveFilesPathManifest.json")));
        Assert.Contains("/Player/Spine/Body/FlowerPot/TuDouFlower ", looks[1]);          // the potato mine at x = -14, picked
        Assert.Contains("/TuDou (", looks[1]);                                                // and thrown
    }
}

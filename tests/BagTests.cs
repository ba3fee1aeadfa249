using System.IO;
using System.Linq;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.Item.DragSystem;
using UnityEngine;
using Xunit;

// J25, J26, J29, J5, J27: the storage page shows an item's tooltip while it is held and moves the new save's pea shooter
// into the bag, the pause panel's bag and equip slots equip the player, its trash refuses an equipped or an important item
// with a tip (queued tips close in turn), the peddler sells for coin into storage, and in the menu hub the car buys a
// sellable stored item back while a drag pans the camera. The cases without typed input run in their own process through
// CombatTests' Main (`dotnet Tests.dll BagTests.CASE`), in level 1.
public class BagTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";
    const string Pause = Forms + "Pause/";
    /// <summary>
    /// Only 60 frames, so Paused opens the pause panel while the title tip is still queued; cases
    /// that play the level add "run 140".
    /// </summary>
    static readonly string[] ToLevel1 =
    {
        "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
        "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 60"
    };

    /// <summary>
    /// Any "[exception]" printed fails the case, even if the asserts below would pass.
    /// </summary>
    static string Play(string save, params string[] lines)
    {
        var output = StartProcess.Run(save, lines);
        Assert.DoesNotContain("[exception]", output);
        return output;
    }

    // The pause panel over level 1 (paused before the level's title tip), with the five weapons in the bag.
    static string Paused(params string[] lines) =>
        Play(WeaponTests.SaveWithWeapons(), ToLevel1.Concat(new[] { "key down Escape", "run 2", "key up Escape", "run 10" }).Concat(lines).ToArray());

    [Fact]
    public void StorageToBagStartsLevel1HoldingThePeaShooter()
    {
        const string Menu = Forms + "MenuMain/Root_Storage/";
        // A new save; the look while the button is held catches the tooltip, which the test
        // expects at the cursor (960, 540) plus (300, 100).
        var output = Play(StartProcess.NewSaveFolder(), new[]
        {
            "click " + Forms + "MenuMain/Root_Menu/Button_Storage", "run 5", "mouse 960 540", "run 1", "button down left", "press " + Menu + "Storage/Container/UIItem", "run 2",
            "look", "button up left", "release", "run 2",
            "drag " + Menu + "Storage/Container/UIItem " + Menu + "Bag/ItemSlot", "look", "click " + Menu + "Confirm", "run 5"
        }.Concat(ToLevel1).Concat(new[] { "run 140", "look" }).ToArray());
        Assert.Contains("/" + Forms + "DescribeShow/Title (1260.00, 640.00, 0.00) text \"豌豆枪\"", output);
        Assert.Contains("/" + Forms + "DescribeShow/Describe (1260.00, 640.00, 0.00) text \"戴夫的第一把枪，一次射出一颗豌豆\"", output);
        Assert.Contains("/" + Menu + "Bag/ItemSlot/UIItem/Content (960.00, 540.00, 0.00) sprite pea_shooter", output);
        Assert.Contains("/Player/Spine/Body/Weapon/PeaShooterWeapon ", output);
    }

    [Fact]
    public void DragFromTheBagToTheWeaponSlotEquipsItAndTheTrashRefusesTheStarterGun()
    {
        var output = Paused("drag " + Pause + "Bag/ItemSlotInGame[2]/UIItem " + Pause + "Weapon", "drag " + Pause + "Bag/ItemSlotInGame/UIItem " + Pause + "Trash",
            "run 2", "look", "click " + Pause + "Confirm", "run 5", "look");
        Assert.Contains("/" + Pause + "Weapon/UIItem/Content (960.00, 540.00, 0.00) sprite shot_gun", output);
        Assert.Contains("/" + Forms + "Tips/Content (960.00, 840.00, 0.00) text \"这把枪太重要了\"", output); // the starter gun, though not held
        Assert.Contains("/" + Pause + "Bag/ItemSlotInGame/UIItem/Content (960.00, 540.00, 0.00) sprite pea_shooter", output);
        Assert.Contains("/Player/Spine/Body/Weapon/ShotGunWeapon ", output);
        Assert.DoesNotContain("/Player/Spine/Body/Weapon/PeaShooterWeapon ", output);
    }

    [Fact]
    public void TrashRefusesTheEquippedWeaponWithATip()
    {
        // The 100 frames let the refusal tip time out; looks[0] is right after the drop, looks[1]
        // after that.
        var output = Paused("drag " + Pause + "Weapon/UIItem " + Pause + "Trash", "run 2", "look", "click " + Pause + "Confirm", "run 100", "look");
        var looks = ZombieTests.Looks(output);
        Assert.Contains("/" + Forms + "Tips/Content (960.00, 840.00, 0.00) text \"此物品正在装备\"", looks[0]);
        Assert.Contains("/" + Pause + "Weapon/UIItem/Content (960.00, 540.00, 0.00) sprite pea_shooter", looks[0]);
        // the tip closes after its time, and the level's title tip, queued behind it, shows
        Assert.Contains("/" + Forms + "Tips/Content (960.00, 840.00, 0.00) text \"第一关 前院\"", looks[1]);
    }

    [Fact]
    public void PeddlerSellsIntoStorageAndTheHubCarBuysItBack()
    {
        var save = WeaponTests.SaveWithWeapons();
        var manifest = Path.Combine(save, "GameSaveFiles", "SaveFilesPathManifest.json");
        // Gives the save 100 coins by inserting CoinData after the RoleData type name; if that
        // text changes, nothing is inserted and the coin check fails.
        File.WriteAllText(manifest, File.ReadAllText(manifest).Replace("\"RoleData, Assembly-CSharp\",", "\"RoleData, Assembly-CSharp\",\"CoinData\":{\"_value\":100},"));
        // walk left to the peddler at x = -6 (at the back, z = 2.5) and click him (the camera then shows x = -6, y = 1 at 671, 472);
        // then in the menu click the car's card at x = 2.5, y = 1.5 (1297, 540), and drag the empty ground 200 pixels left
        var output = Play(save, ToLevel1.Concat(new[]
        {
            "run 140", "key down A", "run 79", "key up A", "run 30", "mouse 671 472", "run 1",
            "button down left", "run 2", "button up left", "run 5", "look",
            "key down Escape", "run 2", "key up Escape", "run 10", "click " + Pause + "ToMainMenu", "run 200", "look",
            "mouse 1297 540", "run 1", "button down left", "run 2", "button up left", "run 5",
            "mouse 960 540", "run 1", "button down left", "run 2", "mouse 760 540", "run 2", "button up left", "run 1", "look"
        }).ToArray());
        var looks = ZombieTests.Looks(output);
        Assert.Contains("/Peddler/Dialog (-6.00, 2.40, 2.50) text \"谢谢惠顾\"", looks[0]);
        Assert.DoesNotContain("text \"$10\"", looks[0]); // the sold goods' price is off the stall
        Assert.Contains("/CarCard/Text (2.50, 2.30, 0.00) text \"ShotGun\"", looks[1]);              // the bought shotgun, from storage
        Assert.Contains("/CarCard/Price (2.50, 0.70, 0.00) text \"$:1\"", looks[1]);
        // Before the drag the hub camera is at x = 0.
        Assert.Contains("/Menu_Prefab/Main Camera (0.00, 1.50, -10.00)", looks[1]);
        Assert.DoesNotContain("/CarCard (", looks[2]);                                                   // sold
        // A 200-pixel drag left moved the camera 1.67 units right.
        Assert.Contains("/Menu_Prefab/Main Camera (1.67, 1.50, -10.00)", looks[2]);                    // the drag panned the hub
        var saved = File.ReadAllText(manifest);
        Assert.Matches("\"CoinData\": \\{[^}]*\"_value\": 91", saved);                                // 100 - 10 at the peddler + 1 at the car
        // The car's purchase also left storage.
        Assert.DoesNotMatch("\"storages\": \\[[^\\]]*Resources/Items/ShotGun", saved);
    }

    /// <summary>
    /// Runs in a child process that has booted and entered level 1; see CombatTests.Main.
    /// </summary>
    [Fact]
    public void AnEmptyEquipSlotGivesNothingBackAndFiresNoUnequip() => CombatTests.RunCase("BagTests." + nameof(EmptySlotRemoved));

    [Fact]
    public void TheHandItemHiddenWhileTheLevelStaysStopsAndWorksWhenShownAgain() => CombatTests.RunCase("BagTests." + nameof(HandItemHiddenAndShown));

    static void EmptySlotRemoved()
    {
        var slots = LogicSingleton<Logic_Player>.GO.GetComponent<UnitArmorSlots>(); // a new save wears no armor
        var unequipped = 0;
        slots.OnOrderUnEquip += _ => unequipped++;
        // Removing from an empty slot gives null and raises no unequip.
        Assert.Null(slots.RemoveByIndex(0));
        Assert.Equal(0, unequipped);
    }

    static void HandItemHiddenAndShown()
    {
        // Fails unless level 1 holds exactly one HandItem.
        var hand = Object.FindObjectsOfType<HandItem>().Single();
        hand.Hide();
        CombatTests.Play("run 5"); // its frame work stops with it
        hand.Show();
        CombatTests.Play("run 5");
        // Showing it again makes it the current hand item once more.
        Assert.Same(hand, HandItem.Current);
    }

    // The car shows three sellable stored items a page; its next page goes on after the pea shooter it passed over (not sold),
    // so the fourth shotgun shows alone.
    [Fact]
    public void TheCarsNextPageShowsWhatTheFirstDidNot() => CombatTests.RunCase("BagTests." + nameof(CarNextPage));

    static void CarNextPage()
    {
        var shotGun = (ItemData)AssetLoader.Get("Resources/Items/ShotGun");
        for (int i = 0; i < 4; i++) RoleData.Player.AddStoragesItem(shotGun.CreateActiveItemData()); // after the new save's pea shooter
        // The car is looked up after the menu has loaded, so its pages come from the storage as
        // changed above.
        ManagerBase<LevelManager>.Instance.GoToMenu();
        CombatTests.Play("run 200");
        var car = Object.FindObjectOfType<Car>();
        Assert.Equal(3, car.WillSells.Count);
        car.NextPage();
        Assert.Single(car.WillSells);
    }
}

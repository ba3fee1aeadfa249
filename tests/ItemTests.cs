using System.Linq;
using Xunit;

// J13: the pick key takes the nearest ground item: the dead zombie's dropped iron hat goes onto the player's armor point.
// The body point case runs in its own process through CombatTests' Main (`dotnet Tests.dll ItemTests.CASE`), in level 1.
public class ItemTests
{
    [Fact]
    public void PickKeyPutsTheDroppedHatOnThePlayer()
    {
        const string Forms = "ImportantObjects/UI Form Instances/";
        var output = StartProcess.Run(WeaponTests.SaveWithWeapons(),
            "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
            "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200", "mouse 1500 540",
            "button down left", "run 240", "button up left", "key down D", "run 50", "key up D", "run 20", "look",
            "key down E", "run 5", "key up E", "run 60", "look");
        // Piece 0 comes before the first look, so looks[1] is before the pick and looks[2] after
        // it.
        var looks = output.Split("\n/GameEntryMono ");
        // A ground item rests at y = 0.30.
        Assert.Matches(@"/IronHatGround \([\d.]+, 0\.30, ", looks[1]);                // it fell to the ground
        Assert.DoesNotContain("/Player/Spine/Body/Armor/IronHat ", looks[1]);
        Assert.Contains("/Player/Spine/Body/Armor/IronHat ", looks[2]);              // picked and worn
        Assert.DoesNotContain("/IronHatGround (", looks[2]);
    }

    /// <summary>
    /// The case runs in its own process, where its name is passed as "ItemTests.EmptyBodyPoint".
    /// </summary>
    [Fact]
    public void AnEmptyBodyPointGivesNoChildBack() => CombatTests.RunCase("ItemTests." + nameof(EmptyBodyPoint));

    static void EmptyBodyPoint()
    {
        var bodyPoint = LogicSingleton<Logic_Player>.GO.GetComponent<UnitBodyPoint>(); // a new save wears no armor
        Assert.Equal(0, bodyPoint.GetChildCount(BodyPointType.ArmorPoint));
        // Removing from an empty point gives null.
        Assert.Null(bodyPoint.RemoveChild(BodyPointType.ArmorPoint));
    }
}

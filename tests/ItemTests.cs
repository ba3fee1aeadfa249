using System.Linq;
using Xunit;

// J13: the pick key takes the nearest ground item: the dead zombie's dropped iron hat goes onto the player's armor point.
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
        var looks = output.Split("\n/GameEntryMono ");
        Assert.Matches(@"/IronHatGround \([\d.]+, 0\.30, ", looks[1]);                // it fell to the ground
        Assert.DoesNotContain("/Player/Spine/Body/Armor/IronHat ", looks[1]);
        Assert.Contains("/Player/Spine/Body/Armor/IronHat ", looks[2]);              // picked and worn
        Assert.DoesNotContain("/IronHatGround (", looks[2]);
    }
}

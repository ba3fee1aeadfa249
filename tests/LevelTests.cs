using System.IO;
using Xunit;

// J2, J3, J4, J17: from the menu into a level, through the pass wall to the next one, and the game over with its restart.
public class LevelTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";
    static readonly string[] EnterLevel1 =
    {
        "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5",
        "click " + Forms + "MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 120"
    };
    /// <summary>
    /// Walking right for 300 frames reaches the pass wall, and its NextLevel button is then
    /// clicked.
    /// </summary>
    static readonly string[] PassLevel1 = { "key down D", "run 300", "key up D", "run 10", "click " + Forms + "GamePass/NextLevel", "run 200" };

    /// <summary>
    /// Flattens the input groups into one list, in order.
    /// </summary>
    static string[] Join(params string[][] parts) => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(parts, p => p));

    [Fact]
    public void PassWallLeadsToTheNextLevelWhichStaysUnlockedAfterARestart()
    {
        var saves = StartProcess.NewSaveFolder();
        var firstMenu = StartProcess.Run(saves, "look", "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5", "look");
        // Level 2 is not unlocked yet, so its name is not on the challenge page.
        Assert.DoesNotContain("第二关 后院", firstMenu);
        var menus = ZombieTests.Looks(firstMenu); // the challenge and storage pages wait below the screen until asked for
        // A y of -540 is below the screen and 540 is its centre; the pages have the same x.
        Assert.Contains("Root_ChallageModeMenu/Button_Back (960.00, -540.00, 0.00)", menus[0]);
        Assert.Contains("Root_Storage/Confirm (960.00, -540.00, 0.00)", menus[0]);
        Assert.Contains("Root_ChallageModeMenu/Button_Back (960.00, 540.00, 0.00)", menus[1]);

        // The same save folder is used, so the pass done here is what the next run sees.
        var played = StartProcess.Run(saves, Join(EnterLevel1, PassLevel1, new[] { "look" }));
        Assert.Contains("load scene Level_1", played);
        Assert.Contains("clicked NextLevel", played);
        Assert.Contains("load scene Level_2", played);
        Assert.Contains("text \"第二关 后院\"", played);
        Assert.DoesNotContain("[exception]", played);

        // A new process over that save: the unlock has to come from the file.
        var nextStart = StartProcess.Run(saves, "click " + Forms + "MenuMain/Root_Menu/Button_Challenge", "run 5", "look");
        Assert.Contains("text \"第二关 后院\"", nextStart);
    }

    // From a new save the iron hat picked in level 1 (x = -10) is worn into level 2's arena, where the normal zombie bites at
    // head height: the first bite dents the hat, the second breaks it and PlayerUnEquipRule.EquipDie takes it out of the bag.
    [Fact]
    public void ZombieBitesDentTheWornHatAndBreakIt()
    {
        var save = StartProcess.NewSaveFolder();
        var output = StartProcess.Run(save, Join(EnterLevel1,
            new[] { "key down A", "run 170", "key up A", "run 20", "key down E", "run 2", "key up E", "run 35", "key down D", "run 150", "key up D" }, PassLevel1,
            new[] { "key down D", "run 330", "key up D", "run 420", "look", "run 180", "look" }));
        var looks = ZombieTests.Looks(output);
        // The first look comes after the first bite: the hat is worn but dented.
        Assert.Matches(@"/Player/Spine/Body/Armor/IronHat \(.*\) sprite iron_hat_dented", looks[0]);
        Assert.DoesNotContain("/Player/Spine/Body/Armor/IronHat ", looks[1]);
        Assert.Contains("MasterAudio play 'iron_break'", output);
        Assert.DoesNotContain("你的脑子被吃掉了", output); // while the player lives
        // A broken hat is gone from the save file too.
        Assert.DoesNotContain("IronHat", File.ReadAllText(Path.Combine(save, "GameSaveFiles", "SaveFilesPathManifest.json")));
        Assert.DoesNotContain("[exception]", output);
    }

    // The player wears a dented iron hat (PlayerUnEquipRule drops damaged gear on death).
    [Fact]
    public void DeathShowsTheGameOverBoxWhoseRestartReloadsTheLevel()
    {
        // Starting from a save that already wears a dented hat, the player dies in level 2.
        var output = StartProcess.Run(PlantTests.Save(0, 0, armor: "IronHatArmorItem"), Join(EnterLevel1, PassLevel1,
            new[] { "look", "key down A", "run 300", "key up A", "run 300", "look", "run 60", "look", "click " + Forms + "MessageBox/Buttons/UIButton", "run 200", "look" }));
        var gameOver = output.IndexOf("text \"你的脑子被吃掉了！\"");
        Assert.True(gameOver > 0, output);
        Assert.Contains("text \"重新开始\"", output);
        Assert.Contains("/" + Forms + "MessageBox/ImageContainer/Image (960.00, 540.00, 0.00) sprite brain", output);
        var looks = ZombieTests.Looks(output);
        Assert.Matches(@"/Player/Spine/Body/Armor/IronHat \(.*\) sprite iron_hat_dented", looks[0]);
        Assert.DoesNotContain("/Player/Spine/Body/Armor/IronHat ", looks[3]);                        // lost on death, gone after the restart
        // Each look prints one /Player line, so matches 1 and 2 are looks 1 and 2, taken 60 frames
        // apart while the box is open.
        var player = System.Text.RegularExpressions.Regex.Matches(output, @"^/Player \(.*$", System.Text.RegularExpressions.RegexOptions.Multiline);
        Assert.Equal(player[1].Value, player[2].Value); // the box pauses the game: the fallen player stays put
        // The search starts at the game-over text, so only a load that follows it counts.
        Assert.True(output.IndexOf("load scene Level_2", gameOver) > gameOver, "restart reloads the level");
        Assert.Contains("/Global Volume (0.00, 0.00, 0.00) saturation -100", looks[1]); // the level's volume greys on death;
        Assert.Contains("/Global Volume (0.00, 0.00, 0.00) saturation 0", looks[3]);    // the restarted level has its own
        Assert.DoesNotContain("[exception]", output);
    }

    // The pass walls lie on a layer that meets only the player's: level 3's giant, shoved by the pole and dolphin zombies
    // into the wall's reach (x 19.5), passes nothing.
    [Fact]
    public void AZombieInThePassWallDoesNotPassTheLevel()
    {
        // Given 1100 frames with no input, the zombies push the giant up to the wall.
        var output = ZombieTests.Play(ZombieTests.Save(false), 3, "run 1100", "look");
        // The giant is past x = 19, within the wall's reach at 19.5.
        Assert.True(ZombieTests.Positions(output, "/JurenZombie")[0].x > 19f, "the giant stands at the wall");
        Assert.DoesNotContain("GamePass/NextLevel", output);
    }

    // A level given a loading level passes through that level's scene on its way out.
    [Fact]
    public void LeavingALevelWithALoadingLevelLoadsItsScene()
    {
        // Inserts a LoadingLevel key ahead of "_brain" in Level_1.json.
        var assets = StartProcess.AssetsWith("Resources/Levels/Level_1.json", "\"_brain\"", "\"LoadingLevel\": \"@Resources/Levels/Launcher\", \"_brain\"");
        var played = StartProcess.RunWithAssets(assets, StartProcess.NewSaveFolder(), Join(EnterLevel1, PassLevel1));
        // A missing Launcher load gives -1, which falls outside the range and fails.
        Assert.InRange(played.IndexOf("load scene Launcher"), played.IndexOf("load scene Level_1"), played.IndexOf("load scene Level_2"));
        Assert.DoesNotContain("[exception]", played);
    }
}

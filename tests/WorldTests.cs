using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// J29, J30, J31: the 2.5D world, the camera's world parts and sound from typed input. Falling armor rests on the 2D ground that GroundLayer25DManager
// lays for its z band, and a body ignores the pieces of other bands (level 4's step), each sorted by its z; the shadow stays on the ground under a jump; a shot's sound, played at the settings' effect
// volume, draws a zombie that never saw the player (level 4's walk-in trigger at x = 4 puts it 15 further right);
// footsteps play while walking; the background, shelters and units go with the camera; water slows the player (its in-water
// effect back after a pause) and carries the dolphin zombie.
public class WorldTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";

    // Levels 1 to 4 open, the bag holding the pea shooter and the other weapons (as ZombieTests seeds it).
    static string Save() => ZombieTests.Save(true);

    static string Play(string saves, int level, params string[] lines) => ZombieTests.Play(saves, level, lines);

    static string[] Looks(string output) => ZombieTests.Looks(output);

    /// <summary>
    /// Returns x, y, z of the first line for that path, or null when the look lacks it. Callers use
    /// null to test absence.
    /// </summary>
    static float[] At(string look, string path) =>
        Regex.Matches(look, "^" + Regex.Escape(path) + @" \((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline)
            .Cast<Match>().Select(m => new[] { 1, 2, 3 }.Select(g => float.Parse(m.Groups[g].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray())
            .FirstOrDefault();

    [Fact]
    public void FallingArmorRestsOnTheGroundOfItsZBand()
    {
        // Jumping shots dent the target's iron hat, body shots kill it: the dented hat falls as a 2D body.
        var lines = new[] { "mouse 1500 480", "button down left" }
            .Concat(Enumerable.Repeat(new[] { "key down Space", "run 10", "key up Space" }.Concat(Enumerable.Repeat(new[] { "run 10", "look" }, 5).SelectMany(l => l)), 6)
                .SelectMany(l => l)).ToArray();
        // The left button stays down through six jumps, each followed by five looks 10 frames
        // apart.
        var looks = Looks(Play(Save(), 1, lines));
        // The last look with the hat below y = 0.3 is taken as the hat at rest.
        var resting = looks.Select(l => (look: l, hat: At(l, "/LogicRoot/IronHat"))).LastOrDefault(h => h.hat != null && h.hat[1] < 0.3f); // at rest
        Assert.True(resting.hat != null, "the hat came down");
        // 0.25 above the top at y = 0 is half its height.
        Assert.InRange(resting.hat[1], 0.24f, 0.26f);              // half its height above the ground's top (y = 0): it landed
        var ground = Regex.Matches(resting.look, @"^/Ground:\d+ \((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline).Cast<Match>().ToArray();
        Assert.Single(ground);                                      // one 2D ground piece, laid for the hat's band
        // Compares z as printed, with two decimals.
        Assert.Equal(resting.hat[2].ToString("0.00"), ground[0].Groups[3].Value);
    }

    [Fact]
    public void AGroundPieceStoppedAtTheFloorsEndHoldsAllItsArmor() => CombatTests.RunCase("WorldTests." + nameof(HatsAtTheEnd));

    // In level 1, two hats dropped on one band, the second near the floor's left end (x = -40), left of the first: the piece
    // stops at the end and both rest on it.
    static void HatsAtTheEnd()
    {
        var item = (GARMERO.Item.ItemData)UnityEngine.AssetLoader.Get("Resources/Targets/IronHatItem");
        // x = -39.7 is 0.3 in from the floor's end at -40, left of the first hat at -30.
        var hats = new[] { -30f, -39.7f }.Select(x => item.CreateLogicGo(new UnityEngine.Vector3(x, 1, 0))).ToArray();
        foreach (var hat in hats)
        {
            // With kinematic off, gravity moves the hats.
            hat.GetComponent<UnityEngine.Rigidbody2D>().isKinematic = false; // as UnitEquipMent.UnEquip drops it
            hat.GetInterface<I2DColliderIn3DSpace>().Show2DGround();
        }
        CombatTests.Play("run 120");
        // Both rest 0.25 above y = 0.
        Assert.All(hats, h => Assert.InRange(h.transform.position.y, 0.24f, 0.26f));
    }

    [Fact]
    public void TheShadowStaysOnTheGroundUnderAJump()
    {
        var looks = Looks(Play(Save(), 1, "look", "key down Space", "run 12", "key up Space", "look"));
        var player = At(looks[1], "/Player");
        var shadow = At(looks[1], "/Player/Shadow");
        Assert.True(player[1] > 0.5f, "in the air");
        // The shadow's y stays 0 and its x follows the player in the air. Its y matches the look
        // before the jump.
        Assert.Equal(0f, shadow[1]);
        Assert.Equal(player[0], shadow[0]);
        Assert.Equal(At(looks[0], "/Player/Shadow")[1], shadow[1]);
    }

    [Fact]
    public void AShotAtHalfEffectVolumeDrawsAZombieThatNeverSawThePlayer()
    {
        var saves = Save();
        // The pointer at x = 960 sets the effect slider to half.
        StartProcess.Run(saves, "click " + Forms + "MenuMain/Root_Menu/Button_Setting", "run 30",
            "mouse 960 660", "run 1", "click " + Forms + "SettingMenu/Fx/Slider", "click " + Forms + "SettingMenu/Confirm", "run 30");
        // A jump carries the player over the trigger at x = 4 without a footstep after the zombie appears at x = 19.
        var across = new[] { "mouse 300 500", "key down D", "key down Space", "run 16", "key up Space", "run 14", "key up D", "run 66", "look" };
        // The same walk with no shot shows the zombie stays put without the sound.
        var quiet = Looks(Play(saves, 4, across.Concat(new[] { "run 300", "look" }).ToArray()));
        var shot = Play(saves, 4, across.Concat(new[] { "button down left", "run 10", "button up left", "run 660", "look" }).ToArray());
        // 0.935 × 0.5 = 0.4675, printed as 0.46 and more digits.
        Assert.Matches(@"MasterAudio play 'pea_shoot' volume 0\.46\d", shot); // 0.935 at full effect volume
        var looks = Looks(shot);
        Assert.True(At(looks[0], "/NormalZombie")[0] > 18f, "spawned out of sight");
        Assert.True(At(quiet[1], "/NormalZombie")[0] > 18f, "no sound, no chase");
        // The zombie ends within 1.5 units of the player's x.
        Assert.InRange(At(looks[1], "/NormalZombie")[0] - At(looks[1], "/Player")[0], -1.5f, 1.5f); // heard the shot: at the player
    }

    [Fact]
    public void FootstepsPlayWhileWalking()
    {
        // Each part of the output runs from one look to the next: standing, walking 1.5 s, slowing down, standing again.
        var parts = Regex.Split(Play(Save(), 1, "run 60", "look", "key down A", "run 90", "key up A", "look", "run 60", "look", "run 60", "look"),
            @"(?=^/GameEntryMono )", RegexOptions.Multiline);
        Assert.DoesNotMatch("MasterAudio play 'foot_grass_", parts[0]);
        var steps = Regex.Matches(parts[1], @"MasterAudio play 'foot_grass_[12]' volume ([\d.]+)");
        // 90 frames of walking give 3 to 8 steps, each at a volume from 0.1 to 1.
        Assert.InRange(steps.Count, 3, 8);
        Assert.All(steps.Cast<Match>(), m => Assert.InRange(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 0.1f, 1f));
        // Dust while slowing after A is released.
        Assert.Contains("/Fx_foot_dust", parts[2]);
        Assert.DoesNotMatch("MasterAudio play 'foot_grass_", parts[3]);
    }

    [Fact]
    public void ZBandsKeepTheirOwnGround()
    {
        // Level 4, x = -7: an iron-hat zombie on a raised step (top y = 1, z = 2..3.5) and one on the floor at z = 0.
        // A jump shot dents the front hat; on the step at z = 3, two jump shots bring the back hat down onto the step's piece;
        // then down to z = 0, where a jump shot brings the front hat down within the 2 s the back hat and its piece stay.
        string[] JumpShot(int frames) => new[] { "key down Space", "run " + frames, "button down left", "run 2", "button up left", "key up Space" };
        var lines = new[] { "mouse 300 550" }.Concat(JumpShot(8)).Concat(new[] { "run 40", "key down W", "run 60", "key up W",
                "key down A", "run 45", "key down Space", "run 30", "key up Space", "key up A", "run 30" })
            .Concat(JumpShot(9)).Concat(new[] { "run 40" }).Concat(JumpShot(9)).Concat(new[] { "key down S", "run 50", "key up S" })
            .Concat(JumpShot(8)).Concat(new[] { "run 60", "look" }).ToArray();
        var look = Looks(Play(Save(), 4, lines)).Last();
        // ":n" and "[n]" suffixes match same-named objects. Sorting by z puts the front band
        // first.
        float[][] All(string path) => Regex.Matches(look, "^" + Regex.Escape(path) + @"(?::\d+|\[\d+\])? \((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline)
            .Cast<Match>().Select(m => new[] { 1, 2, 3 }.Select(g => float.Parse(m.Groups[g].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray())
            .OrderBy(p => p[2]).ToArray();
        var hats = All("/LogicRoot/IronHat");
        var grounds = All("/Ground");
        Assert.Equal(2, hats.Length);
        Assert.Equal(2, grounds.Length);                             // one piece per band, both there at once
        // 2.75 is the middle of the step's band: (2 + 3.5) / 2.
        Assert.Equal(new[] { 0f, 2.75f }, hats.Select(h => h[2]));
        Assert.Equal(hats.Select(h => h[2]), grounds.Select(g => g[2]));
        Assert.InRange(hats[0][1], 0.24f, 0.26f);                    // the front hat on the floor's piece (top y = 0)
        Assert.InRange(hats[1][1], 1.24f, 1.26f);                    // the back hat on the step's piece (top y = 1)
        // Each piece's centre is 0.1 below its top: 0 − 0.1 and 1 − 0.1.
        Assert.Equal(-0.1f, grounds[0][1], 2);
        Assert.Equal(0.9f, grounds[1][1], 2);
        // 0.9 = 0.4 + 0.5, the half widths of the hat and the step's piece.
        Assert.InRange(hats[0][0] - grounds[1][0], -0.9f, 0.9f);    // the front hat lies under the step's piece (half widths 0.4 + 0.5)
        // each fallen hat is sorted by its z (UnitSortingOrder.FreshLayer on unequip): the nearer one draws over the farther
        Assert.Equal(new[] { "0.00 0", "2.75 -275" }, Regex.Matches(look, @"^/LogicRoot/IronHat(?:\[\d+\])? \(.*, (-?[\d.]+)\) sprite \w+, order (-?\d+)$",
            RegexOptions.Multiline).Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).OrderBy(o => o));
    }

    [Fact]
    public void TheBackgroundTheShelterAndTheTargetGoWithTheCamera()
    {
        // Level 1: walking left, the background at z = 10 follows at half the camera's x; the shelter at x = -16 (in front,
        // z = -4) hides while it stands between camera and player and shows again behind; the iron-hat target at x = 6 is
        // paused and hidden once the player is farther than the camera's view (+ 2) and shows again on the way back.
        var looks = Looks(Play(Save(), 1, "look", "key down A", "run 240", "key up A", "run 30", "look", "key down A", "run 120", "key up A", "run 30", "look",
            "key down D", "run 400", "key up D", "run 30", "look"));
        // The printed camera x is rounded, so half of it may differ by up to 0.05.
        foreach (var look in looks) // (within the look's rounding: half of the camera's printed x can fall across a tenth)
            Assert.InRange(At(look, "/Level_1_Prefab/BackGround")[0], At(look, "/Camera")[0] / 2 - 0.05f, At(look, "/Camera")[0] / 2 + 0.05f);
        Assert.InRange(At(looks[1], "/Camera")[0], -17.5f, -14.5f); // over the shelter
        string Tree(string look) => Regex.Match(look, "^/Level_1_Prefab/Shelter/Tree .*$", RegexOptions.Multiline).Value;
        Assert.EndsWith("sprite tree_front, order 0", Tree(looks[0]));
        // A line ending at ")" carries no sprite part: the renderer is hidden.
        Assert.EndsWith(")", Tree(looks[1]));                      // in the way: its renderer hidden
        Assert.EndsWith("sprite tree_front, order 0", Tree(looks[2]));
        Assert.Contains("/IronHatZombie/Body/Head/Armor/IronHat (6.00, 1.90, 0.00) sprite iron_hat, order 1", looks[0]); // worn: the rule's layer
        Assert.Null(At(looks[1], "/IronHatZombie"));
        Assert.Null(At(looks[2], "/IronHatZombie"));
        // Back at its place (6, 0, 0) and shown once the player returns within view.
        Assert.Equal(new[] { 6f, 0f, 0f }, At(looks[3], "/IronHatZombie"));
    }

    [Fact]
    public void TheInWaterEffectComesBackWhenThePlayerResumes() => CombatTests.RunCase("WorldTests." + nameof(InWaterAfterPause));

    // Run in level 1 by CombatTests.Main: water (a layer 4 trigger, as level 3's) under the player, then the player paused
    // and resumed as UnitActiveShowHide pauses and resumes a unit.
    static void InWaterAfterPause()
    {
        var player = LogicSingleton<Logic_Player>.GO;
        // A 3D trigger box on layer 4, 3 wide and 10 deep, around the player.
        var water = new GameObject("Water") { layer = 4 };
        water.transform.position = player.transform.position;
        var box = water.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3, 0.5f, 10);
        Assert.Contains("/Player/InWater ", CombatTests.Play("run 30", "look"));
        // Pause and resume are called directly on the player's logic, 5 frames apart.
        player.GetInterface<ILogic>().Pause();
        CombatTests.Play("run 5");
        player.GetInterface<ILogic>().Resume();
        Assert.Contains("/Player/InWater ", CombatTests.Play("run 30", "look"));
    }

    [Fact]
    public void WaterSlowsThePlayerAndTheDolphinSwimsThroughIt()
    {
        // Level 3: water at x = 8..11. The player walks in (a splash, the in-water buff slows it, ripples while in; its step
        // measured once past the paper zombie that meets it at the water's edge) and out again; the dolphin zombie (x = 17)
        // coming after it swims on the water (its UnitSwim keeps it 0.1 above the ground) and walks again once out.
        var lines = new[] { "key down D", "run 30", "look", "run 10", "look", "run 160", "look", "run 10", "look", "key up D", "run 230", "key down A" }
            .Concat(Enumerable.Repeat(new[] { "run 20", "look" }, 12).SelectMany(l => l)).Concat(new[] { "key up A", "run 80", "look" }).ToArray();
        var output = Play(Save(), 3, lines);
        var looks = Looks(output);
        // The x distance the player covered between look `from` and the next.
        float Step(int from) => At(looks[from + 1], "/Player")[0] - At(looks[from], "/Player")[0];
        Assert.Null(At(looks[1], "/Player/InWater"));
        Assert.NotNull(At(looks[3], "/Player/InWater"));
        // 0.5 / 0.7 ≈ 0.71, inside 0.6..0.8.
        Assert.InRange(Step(2) / Step(0), 0.6f, 0.8f);               // slower in the water: 0.5 / 0.7 of the walk (0.2 off its 0.7)
        Assert.Contains("MasterAudio play 'water_splash'", output);
        Assert.Contains("/Fx_water_ripple", output);
        Assert.Null(At(looks.Last(), "/Player/InWater"));
        var dolphin = looks.Select(l => At(l, "/HaiTunZombie")).Where(d => d != null).ToArray();
        // Right of x = 11.3, past the water, the dolphin is on the ground at y = 0.
        Assert.All(dolphin.Where(d => d[0] > 11.3f), d => Assert.Equal(0f, d[1]));
        // Between 8.3 and 10.7, well inside the water, it is seen 0.1 up at least once.
        Assert.Contains(dolphin, d => d[0] > 8.3f && d[0] < 10.7f && d[1] == 0.1f);
        Assert.Equal(0f, dolphin.Last()[1]);
        Assert.True(dolphin.Last()[0] < 7.5f, "out of the water");
    }

    // SetNatureLayer sorts each child's sprite by its z, past a child that draws nothing.
    [Fact]
    public void NatureLayerSortsTheSpritesPastAChildWithoutOne()
    {
        var nature = new GameObject("Nature");
        // The empty child comes first, so sorting must pass a child without a sprite.
        new GameObject("Empty").transform.SetParent(nature.transform);
        var bush = new GameObject("Bush");
        bush.transform.SetParent(nature.transform);
        bush.transform.position = new Vector3(0, 0, 1.5f);
        var sprite = bush.AddComponent<SpriteRenderer>();
        nature.AddComponent<SetNatureLayer>().AutoSetLayer();
        // z = 1.5 gives order 1.5 × 1000 = 1500.
        Assert.Equal(1500, sprite.sortingOrder);
        Object.DestroyImmediate(nature);
    }
}

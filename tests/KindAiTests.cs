using System.Linq;
using Xunit;

// J20 kinds with their AI: level 3 places the newspaper, balloon, pole, dolphin and giant zombies right of the start
// (x = 14 to 18); they see or hear the player and come at it, each by its own tree. From typed input, with the seeded save's weapons.
public class KindAiTests
{
    /// <summary>
    /// Digit1 is pressed and released twice, 5 frames apart, before the right-button swings that
    /// follow.
    /// </summary>
    static readonly string[] Shovel = { "mouse 1500 540", "key down Digit1", "run 2", "key up Digit1", "run 5", "key down Digit1", "run 2", "key up Digit1", "run 5" };

    [Fact]
    public void ThePaperZombieWalksAtThePlayerAndTurnsAngryWhenItsPaperIsShotOff()
    {
        var output = ZombieTests.Play(ZombieTests.Save(true), 3, "look", "mouse 1500 540", "run 1", "button down left", "run 240", "button up left", "run 100", "look");
        var looks = ZombieTests.Looks(output);
        // The zombies are placed at x = 14 or more, so an x below 14 at the first look means it
        // has already come left.
        Assert.True(ZombieTests.Positions(looks[0], "/PaperZombie")[0].x < 14f, "walks at the player");
        Assert.Contains("MasterAudio play 'paper_angry'", output);
        Assert.Contains("MasterAudio play 'chengan_charge'", output); // meanwhile the pole zombie kept its distance a while, then charged
        Assert.DoesNotContain("/PaperZombie/Body/Paper/Newspaper ", looks[1]);
        Assert.Contains("/PaperZombie/Body/Head/EyeLine ", looks[1]);
    }

    // The pea shooter aimed up (the arm turns toward the pointer) from x = 2.65 (a step right of where the player walks in)
    // breaks the flying balloon zombie's balloon: it falls and walks.
    [Fact]
    public void AShotAimedUpBreaksTheBalloonAndItsZombieFalls()
    {
        var look = ZombieTests.Play(ZombieTests.Save(true), 3, "key down D", "run 15", "key up D", "run 45", "mouse 1500 740", "run 2",
            "button down left", "run 1", "button up left", "run 120", "look");
        Assert.DoesNotContain("/BallonZombie/Body/Head/Armor/Ballon ", look);
        // A y between -0.05 and 0.1 puts the fallen zombie on the ground.
        Assert.InRange(ZombieTests.Positions(look, "/BallonZombie")[0].y, -0.05f, 0.1f);
    }

    [Fact]
    public void TheGiantLeapsAtThePlayer()
    {
        // After walking right for 120 frames come 40 looks, 10 frames apart, so the leap is caught
        // mid-air.
        var lines = new[] { "key down D", "run 120", "key up D" }.Concat(Enumerable.Repeat(new[] { "run 10", "look" }, 40).SelectMany(l => l)).ToArray();
        var looks = ZombieTests.Looks(ZombieTests.Play(ZombieTests.Save(false), 3, lines));
        var giant = looks.Select(l => ZombieTests.Positions(l, "/JurenZombie")[0]).ToArray();
        // A y above 5 in any look counts as the leap.
        var up = System.Array.FindIndex(giant, g => g.y > 5f);
        Assert.True(up >= 0, "leaps up");
        var player = ZombieTests.Positions(looks.Last(), "/Player")[0].x;
        // Within 1 unit of the player's x in the last look.
        Assert.InRange(giant.Last().x, player - 1f, player + 1f); // came down on the player
    }

    [Fact]
    public void AShovelSwingOnThePaperIsCancelledByTheArmor()
    {
        // the first swing comes while the paper zombie stands at the player and the pole zombie is still out of reach
        var output = ZombieTests.Play(ZombieTests.Save(true), 3, Shovel.Concat(new[] { "key down D", "run 90", "key up D", "run 20", "look",
            "button down right", "run 20", "button up right", "run 30", "look", "button down right", "run 20", "button up right", "run 30" }).ToArray());
        var looks = ZombieTests.Looks(output);
        Assert.Contains("/PaperZombie/Body/Paper/Newspaper ", looks[0]);
        // This is the text from the first swing up to the next look, so it holds only what that
        // swing caused.
        var firstSwing = output.Substring(output.IndexOf("MasterAudio play 'shovel_swing'"), output.IndexOf("/GameEntryMono ", output.IndexOf("MasterAudio play 'shovel_swing'")) - output.IndexOf("MasterAudio play 'shovel_swing'"));
        Assert.DoesNotContain("/PaperZombie/Body/Paper/Newspaper ", looks[1]); // the paper took the swing
        Assert.DoesNotContain("'zombie_hit'", firstSwing); // and the swing stopped there, short of the body
        // From the last swing to the end of the output.
        Assert.Contains("'zombie_hit'", output.Substring(output.LastIndexOf("MasterAudio play 'shovel_swing'"))); // the next one reaches it
    }

    // Shot dead while its angry branch bites: the branch's IsNotDie aborts the bite, which would ask its emptied hand.
    [Fact]
    public void ThePaperZombieShotDeadMidBiteStopsBiting()
    {
        // There are four bursts: 40 frames of fire, then R, then 60 frames.
        var bursts = Enumerable.Repeat(new[] { "button down left", "run 40", "button up left", "key down R", "run 2", "key up R", "run 60" }, 4);
        var output = ZombieTests.Play(ZombieTests.Save(true), 3, new[] { "run 200", "mouse 1500 490", "run 1" }.Concat(bursts.SelectMany(b => b)).ToArray());
        // The search starts at 'paper_angry', so the death counted comes after the angry branch
        // began.
        Assert.Contains("MasterAudio play 'zombie_die'", output.Substring(output.IndexOf("MasterAudio play 'paper_angry'")));
    }
}

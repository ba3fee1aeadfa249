using System.IO;
using System.Linq;
using GARMERO.Entity;
using GARMERO.GameProgress;
using UnityEngine;
using Xunit;

// J16, J17, J19, J20: a slow buff on the player and its refresh (also by the jumping zombie's second catch), and the special
// zombie kinds that level 3 places right of the start (Resources/Zombies/Kinds): the newspaper zombie's reel and anger, the
// balloon zombie's fall, landing and burst balloon, the giant's leap.
// Each case runs in its own process through CombatTests' Main (`dotnet Tests.dll ZombieKindTests.CASE`), in level 1
// (the kinds' cases change to level 3).
public class ZombieKindTests
{
    /// <summary>
    /// nameof keeps the case name passed to the child process in step with the method if it is
    /// renamed.
    /// </summary>
    [Fact]
    public void ASlowBuffSlowsThePlayerUntilItEndsAndARefreshRestartsIt() => CombatTests.RunCase("ZombieKindTests." + nameof(SlowBuff));

    [Fact]
    public void AJumpingZombiesSecondCatchRefreshesItsSlow() => CombatTests.RunCase("ZombieKindTests." + nameof(CatchRefresh));

    [Fact]
    public void ThePaperZombieTurnsAngryAndFasterWhenItsPaperIsShotOff() => CombatTests.RunCase("ZombieKindTests." + nameof(PaperAnger));

    [Fact]
    public void TheBalloonZombieFallsWhenItsBalloonBreaksAndLandsBesideItsTarget() => CombatTests.RunCase("ZombieKindTests." + nameof(BalloonFall));

    [Fact]
    public void TheGiantLeapsUpAndComesDownOnItsTarget() => CombatTests.RunCase("ZombieKindTests." + nameof(GiantLeap));

    [Fact]
    public void AJumpSkillEndsOnItsOwnAndWhenRemoved() => CombatTests.RunCase("ZombieKindTests." + nameof(JumpSkillEnds));

    [Fact]
    public void TheKindsWalkSwimAndMoveOnOrderAtTheirMoveDataSpeed() => CombatTests.RunCase("ZombieKindTests." + nameof(KindSpeeds));

    // Level 3, as the level menu would change to it (the case's process starts in level 1).
    static void EnterLevel3()
    {
        GameEntry.LevelManager.ChangeScene((LevelData)AssetLoader.Get("Resources/Levels/Level_3"));
        // The 200 frames let the new scene load before its zombies are looked up.
        CombatTests.Play("run 200");
        foreach (var zombie in Object.FindObjectsOfType<Logic_Zombie>().Select(z => z.gameObject)) // the cases alone move the kinds
        {
            zombie.GetComponent<UnitAiStateMachine>().Pause();
            foreach (var movement in zombie.GetInterfaces<IMovement>()) movement.SetDirection(Vector3.zero);
        }
    }

    /// <summary>
    /// Single fails the case at once if level 3 holds no zombie of this name, or more than one.
    /// </summary>
    static GameObject Kind(string name) => Object.FindObjectsOfType<Logic_Zombie>().Select(z => z.gameObject).Single(z => z.name == name);

    // How far the object goes in n frames.
    static float Moved(GameObject go, int frames)
    {
        var x = go.transform.position.x;
        CombatTests.Play("run " + frames);
        // Only x is measured, as a distance, so either direction counts.
        return Mathf.Abs(go.transform.position.x - x);
    }

    // SlowMoveBuff takes 0.2 off the walk's speed scale (0.7 walking), which UnitWalkPlayer applies once (to the speed).
    static void Slowed(float normal, float moved) => Near(normal * 0.5f / 0.7f, moved);

    /// <summary>
    /// The tolerance is absolute, not relative, so the frame counts used keep the distances small.
    /// </summary>
    static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.02f, expected + 0.02f);

    static void SlowBuff()
    {
        var player = LogicSingleton<Logic_Player>.GO;
        player.GetComponent<UnitWalkPlayer>().SetPosition(new Vector3(34, 0, 0)); // past the pass wall, clear of level 1's zombies
        // The 10 frames let the walk get under way before the baseline is measured.
        CombatTests.Play("key down A", "run 10");
        float normal = Moved(player, 20);
        var slow = (BuffData)AssetLoader.Get("Resources/Buffs/Buff_SlowMove"); // Refresh, 2 s
        int first = player.AddBuff(slow);
        // A new buff takes a frame to register.
        CombatTests.Play("run 2");
        Assert.True(GameEntry.BuffManager.HasBuff(player, "Buff_SlowMove"));
        Slowed(normal, Moved(player, 20));
        // 2 + 20 + 10 = 32 frames after the first buff, at 60 frames a second.
        CombatTests.Play("run 10"); // 0.53 s in: a second hit refreshes it
        int second = player.AddBuff(slow);
        // A refresh gives the buff a new id, so the two can be told apart.
        Assert.NotEqual(first, second);
        CombatTests.Play("run 100"); // 2.2 s after the first, 1.67 s after the refresh
        // The first buff is gone even though the refreshed one still runs.
        Assert.False(GameEntry.BuffManager.GetBuffData().ContainsKey(first));
        // 10 frames is half the baseline's 20, so half the normal distance.
        Slowed(normal / 2, Moved(player, 10));
        // Another 40 frames puts it 150 frames (2.5 s) past the refresh, beyond its 2 s.
        CombatTests.Play("run 40");
        Assert.False(GameEntry.BuffManager.HasBuff(player, "Buff_SlowMove"));
        Near(normal, Moved(player, 20));

        var logic = player.GetComponent<Logic_Player>(); // the water buff: OnlyOne, until out of the water
        logic.InWaterBuff();
        CombatTests.Play("run 2");
        // Exactly one water buff, however it was added.
        Assert.Equal(1, GameEntry.BuffManager.GetBuffData().Values.Count(b => b.BuffName == "Buff_InWater"));
        // The water buff slows by the same scale as the slow buff.
        Slowed(normal, Moved(player, 20));
        logic.OutWaterBuff();
        CombatTests.Play("run 3");
        Near(normal, Moved(player, 20));
        CombatTests.Play("key up A");
    }

    // Level 3's walk-in trigger sends the jumping zombie; it catches the player (Buff_SlowMove through its skill), the player
    // rushes off and walks back, and its second catch replaces the running slow: never two at once, never a gap but the
    // frame a new buff takes to register.
    static void CatchRefresh()
    {
        GameEntry.LevelManager.ChangeScene((LevelData)AssetLoader.Get("Resources/Levels/Level_3"));
        CombatTests.Play("run 200", "key down A", "run 90", "key up A");
        var player = LogicSingleton<Logic_Player>.GO;
        var seen = new System.Collections.Generic.List<int>();
        int gap = 0, catches = 0;
        // The loop is capped at 400 frames and stops at the second catch.
        for (int f = 0; f < 400 && catches < 2; f++)
        {
            CombatTests.Play("run 1");
            var slows = GameEntry.BuffManager.GetBuffData().Values.Where(b => b.BuffName == "Buff_SlowMove").Select(b => b.Id).ToArray();
            Assert.True(slows.Length <= 1);
            // After the first catch, one frame with no slow is allowed: the frame the replacement
            // takes to register.
            if (slows.Length == 0 && seen.Count > 0) Assert.True(++gap <= 1, "the first slow ran out");
            if (slows.Length == 1 && !seen.Contains(slows[0]))
            {
                seen.Add(slows[0]);
                gap = 0;
                // After the first catch, the player aims right, rushes off with LeftShift, then
                // walks back left.
                if (++catches == 1) CombatTests.Play("mouse 1700 540", "run 3", "key down LeftShift", "run 2", "key up LeftShift", "run 20", "key down A");
            }

            var zombie = Object.FindObjectsOfType<Logic_NormalZombie>().Select(z => z.transform).OrderBy(z => Mathf.Abs(z.position.x - player.transform.position.x)).First();
            // The player stops walking once it is within 4.5 to the right of the zombie, so the
            // zombie can catch it again.
            if (catches == 1 && player.transform.position.x - zombie.position.x < 4.5f) CombatTests.Play("key up A");
        }

        Assert.Equal(2, catches);
    }

    // Calm, the paper zombie reels when its paper is shot off (the Hit layer's State_Entity_PauseBehaviour holds its tree);
    // angry (Buff_Angry), a body hit no longer holds it, it walks 2.5 times as fast and its tree bites without reading between.
    static void PaperAnger()
    {
        EnterLevel3();
        var zombie = Kind("PaperZombie");
        var walk = zombie.GetComponent<UnitWalkEnemy>();
        walk.SetDirection(Vector3.right);
        // This is the calm baseline that the angry speed is compared with.
        float calm = Moved(zombie, 30);
        walk.SetDirection(Vector3.zero);
        var ai = zombie.GetComponent<UnitAiStateMachine>();
        var tree = ai.GetBehaviorTree();
        // The health is reset so that its bites cannot kill the player during the case.
        LogicSingleton<Logic_Player>.GO.GetInterface<IHealth>().CurrentHealth.Value = 100; // it bites the player all along
        ai.Resume();
        // The paper is its only armor item.
        var paper = zombie.GetInterface<IArmorSlots>().GetAllItem().Single();
        var output = new StringWriter();
        for (int i = 0; i < 2; i++)
        {
            CombatTests.Ready();
            // Each shot must hit the paper, not the body, so that the paper comes off.
            Assert.Same(paper, CombatTests.Shoot(zombie, 1.1f, output));
        }

        // Emptied slots may still be listed as null.
        Assert.Empty(zombie.GetInterface<IArmorSlots>().GetAllItem().Where(a => a != null));
        CombatTests.Play("run 2");
        Assert.False(tree.enabled, "reels");
        // 160 frames is about 2.7 s, well past the 1.3 s the anger takes.
        var angry = CombatTests.Play("run 160"); // the anger takes 1.3 s; the torn paper goes back to its pool
        Assert.True(tree.enabled);
        Assert.True(zombie.HasBuff(BuffType.Buff_Angry));
        Assert.True(zombie.transform.Find("Body/Head/EyeLine").gameObject.activeSelf);
        Assert.Contains("MasterAudio play 'paper_angry'", angry);
        ai.Pause();
        for (int i = 0; i < 2; i++) CombatTests.Ready(); // past a bite it had begun, which still lands and slows the game
        walk.SetDirection(Vector3.right);
        // the angry move data's speed, 2.5 times the calm one
        Assert.InRange(Moved(zombie, 30), calm * 2f, calm * 2.6f);
        walk.SetDirection(Vector3.zero);
        ai.Resume();
        CombatTests.Ready();
        // With the paper gone, the shot hits the zombie itself.
        Assert.Same(zombie, CombatTests.Shoot(zombie, 1.8f, output));
        CombatTests.Play("run 2");
        Assert.True(tree.enabled, "angry, a hit does not hold it");

        // Its tree's angry branch goes from bite to bite (calm, it reads 1.5-2 s after each): back at the player, 5 in 8 s.
        var bites = new StringWriter();
        // The loop counts game time rather than frames, since bites slow the game down.
        for (float start = Time.time; Time.time - start < 8f;) bites.Write(CombatTests.Play("run 1"));
        // Between 4 and 9 bites in 8 s.
        Assert.InRange(System.Text.RegularExpressions.Regex.Matches(bites.ToString(), "'zombie_bite'").Count, 4, 9); // calm: 3
    }

    static void BalloonFall()
    {
        EnterLevel3();
        var zombie = Kind("BallonZombie");
        CombatTests.Play("run 60");
        Assert.InRange(zombie.transform.position.y, 1f, 3.01f); // flies (from y = 3, toward the player it saw)
        var balloon = zombie.GetInterface<IArmorSlots>().GetAllItem().Single();
        CombatTests.Ready();
        Assert.Same(balloon, CombatTests.Shoot(zombie, 2.7f, new StringWriter()));
        CombatTests.Play("run 90");
        // 90 frames after the burst, it is back at ground height.
        Assert.InRange(zombie.transform.position.y, -0.05f, 0.3f); // fell to the ground
        Assert.False(balloon.activeSelf); // hidden at once (UnitUnEquipChangAction)

        // A second balloon zombie with its tree running flies at the player and lands beside it (flight off, walking on),
        // then the normal tree runs it; killed with its balloon on, the balloon bursts with it (UnitUnEquipToDie).
        var player = LogicSingleton<Logic_Player>.GO.transform;
        // It is placed 6 to the right of the player and 3 up.
        var second = ((GARMERO.Item.ItemData)AssetLoader.Get("Resources/Zombies/Kinds/BallonZombieItem")).CreateLogicGo(player.position + new Vector3(6, 3, 0));
        // The loop runs for at most 600 frames, until it is down.
        for (int i = 0; i < 600 && second.transform.position.y > 0.05f; i++) CombatTests.Play("run 1");
        CombatTests.Play("run 2");
        Assert.InRange(second.transform.position.x - player.position.x, -1.5f, 1.5f);
        // After landing, it runs the normal zombie's tree.
        Assert.Equal("NormalZombieTree", second.GetComponent<UnitAiStateMachine>().GetBehaviorTree().ExternalBehavior.name);
        var secondBalloon = second.GetInterface<IArmorSlots>().GetAllItem().Single();
        for (int i = 0; i < 6 && !second.GetInterface<IDieAble>().IsDie; i++) // its bites slow the game down, so a shot may still find it in its wound cooldown
        {
            CombatTests.Ready();
            CombatTests.Shoot(second, 1f, new StringWriter());
        }

        Assert.True(second.GetInterface<IDieAble>().IsDie);
        // The balloon's health reaching 0 is the burst.
        Assert.Equal(0, secondBalloon.GetInterface<IHealth>().CurrentHealth.Value);
        Assert.False(secondBalloon.activeSelf);
    }

    // The jumping zombie's skill (0.8 s) through SkillManager, on a kind aimed out of its reach: a jump removed early does not
    // end the next one, which takes its pooled entry; a jump of no length is over at once; a running jump is removed by its type.
    static void JumpSkillEnds()
    {
        EnterLevel3();
        var zombie = Kind("PaperZombie");
        var spot = new GameObject("JumpTarget");
        // The target is 30 to the right, so the jump never reaches it and only its duration ends
        // it.
        spot.transform.position = zombie.transform.position + new Vector3(30, 0, 0);
        zombie.GetInterface<IHaveTarget>().SetTarget(spot);
        var jump = (SkillData)AssetLoader.Get("Resources/Zombies/Ai/ZombieJumpAttack");
        // This jump is removed at once, before it runs.
        zombie.RemoveSkillById(zombie.UseSkill(jump));
        CombatTests.Play("run 30");
        int next = zombie.UseSkill(jump);
        // By now 60 frames (1 s) have passed since the removed jump started, more than 0.8 s. The
        // next jump is only 0.5 s in.
        CombatTests.Play("run 30"); // the removed jump would have run out by now
        Assert.False(GameEntry.SkillManager.JudgeSkillIsOver(next));
        CombatTests.Play("run 30");
        // The next jump is now 1 s in, past its 0.8 s.
        Assert.True(GameEntry.SkillManager.JudgeSkillIsOver(next));

        // The duration is set back to 0.8 before the running jump, which must outlast this frame.
        jump.Duration = 0;
        Assert.True(GameEntry.SkillManager.JudgeSkillIsOver(zombie.UseSkill(jump)));
        jump.Duration = 0.8f;
        int running = zombie.UseSkill(jump);
        // This removes the jump by its skill type, not by its id.
        GameEntry.SkillManager.RemoveSkill(zombie, jump.SkillType);
        Assert.True(GameEntry.SkillManager.JudgeSkillIsOver(running));
    }

    // Half a second each, at the move data's speed times the scale: the paper zombie at half its 1, the giant at its 0.6 (right
    // first, away from the dolphin beside it), walking and on order (OrderMove, as a rush moves its unit); the dolphin swims at
    // its 2 in the water, and stops short of the ground's end (x = 40) where its ground ray finds nothing ahead.
    static void KindSpeeds()
    {
        EnterLevel3();
        var paper = Kind("PaperZombie").GetComponent<UnitWalkEnemy>();
        var giant = Kind("JurenZombie").GetComponent<UnitWalkJuren>();
        // Worked numbers: the paper zombie moves 1 × 0.5 scale × 0.5 s = 0.25, and the giant 0.6 ×
        // 0.5 s = 0.3.
        paper.SetDirection(Vector3.right, 0.5f);
        giant.SetDirection(Vector3.right);
        float paperX = paper.transform.position.x, giantX = giant.transform.position.x;
        CombatTests.Play("run 30");
        Near(0.25f, paper.transform.position.x - paperX);
        Near(0.3f, giant.transform.position.x - giantX);
        // With movement disabled, only the OrderMove calls below move them, one call each frame.
        paper.EnableMovement(ControllerState.Disable);
        giant.EnableMovement(ControllerState.Disable);
        paper.SetDirection(Vector3.left, 0.5f);
        giant.SetDirection(Vector3.left);
        paperX = paper.transform.position.x;
        giantX = giant.transform.position.x;
        for (int i = 0; i < 30; i++)
        {
            paper.OrderMove();
            giant.OrderMove();
            CombatTests.Play("run 1");
        }
        Near(0.25f, paperX - paper.transform.position.x);
        Near(0.3f, giantX - giant.transform.position.x);

        var dolphin = Kind("HaiTunZombie");
        var swim = dolphin.GetComponent<UnitSwim>();
        var walk = dolphin.GetComponent<UnitWalkEnemy>();
        walk.SetPosition(new Vector3(10.8f, 0, -1)); // in the water
        // The frames let the new position settle before swimming is opened.
        CombatTests.Play("run 5");
        dolphin.GetComponent<Logic_HaiTunZombie>().OpenSwim();
        swim.SetDirection(Vector3.left);
        CombatTests.Play("run 1");
        // 2 × 0.5 s = 1.
        Near(1f, Moved(dolphin, 30));
        swim.SetDirection(Vector3.zero);
        walk.SetPosition(new Vector3(38, 0, -1)); // 2 short of the end
        CombatTests.Play("run 5");
        dolphin.GetComponent<Logic_HaiTunZombie>().OpenSwim();
        swim.SetDirection(Vector3.right);
        CombatTests.Play("run 60");
        // 60 frames at speed 2 would reach x = 40; instead it stays where it was put.
        Assert.InRange(dolphin.transform.position.x, 37.9f, 38.1f);
    }

    static void GiantLeap()
    {
        EnterLevel3();
        var giant = Kind("JurenZombie");
        var spot = new GameObject("LeapTarget"); // where an AI tree would aim it (the player, whom it would stand on)
        // The target is 6 to the left, along the ground.
        spot.transform.position = giant.transform.position + new Vector3(-6, 0, 0);
        foreach (var other in Object.FindObjectsOfType<Logic_Zombie>().Where(z => z.gameObject != giant)) other.gameObject.SetActive(false); // it would land on their heads
        giant.GetInterface<IHaveTarget>().SetTarget(spot);
        // The leap is started by the "jumpup" animation alone.
        giant.GetInterface<IPlayAnimation>().PlayAnimation("jumpup");
        CombatTests.Play("run 50");
        Assert.InRange(giant.transform.position.y, 5f, 9f); // up
        CombatTests.Play("run 20");
        // The position is compared at one decimal place.
        Assert.Equal(spot.transform.position.x, giant.transform.position.x, 1); // over the target
        CombatTests.Play("run 80");
        Assert.InRange(giant.transform.position.y, -0.05f, 0.5f); // down
        // After landing it is back in its walking state.
        Assert.True(giant.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stand_move"));
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using GARMERO;
using GARMERO.Combat;
using UnityEngine;
using Xunit;

// J14, J15, J17: damage through CombatManager (the armor ray first), hit effects and sounds (the unit's own and the
// impact rule's by tag), a kill's hit stop and the max combo's slow motion and shake, the player's wound, and the iron hat zombie's death dropping its
// intact hat, from the player's camp as a bullet would call it.
// The stand-in engine boots once per process (Application.Quit stops its frame loop for good, and BootTests boots in
// the test process), so each case runs in a child process, `dotnet Tests.dll CASE` (Main below): it boots, enters
// level 1, plays the case and quits (CLASS.CASE runs a case of another test class, such as ZombieKindTests). Each case hits the target that level 1 places at x = 6.
public class CombatTests
{
    /// <summary>
    /// Entry point of each child process.
    /// </summary>
    public static int Main(string[] args)
    {
        Player.Boot(Player.FindAssets());
        try
        {
            Play("click ImportantObjects/UI Form Instances/MenuMain/Root_Menu/Button_Challenge", "run 5",
                "click ImportantObjects/UI Form Instances/MenuMain/Root_ChallageModeMenu/Container/MenuLevelButton", "run 200");
            // args[0] must be given.
            var name = args[0].Split('.'); // CASE, or CLASS.CASE for another test class's case
            // GetType with a bare name finds only types in the global namespace, as the test
            // classes are; an unknown name gives null.
            var type = name.Length > 1 ? typeof(CombatTests).Assembly.GetType(name[0]) : typeof(CombatTests);
            // Cases must be static and non-public, or GetMethod does not find them.
            type.GetMethod(name[name.Length - 1], BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            Console.WriteLine("case passed");
            return 0;
        }
        catch (TargetInvocationException e)
        {
            // A failing assert inside a case arrives wrapped here. Any other exception escapes
            // Main; the missing "case passed" still fails RunCase.
            Console.WriteLine("case failed: " + e.InnerException);
            return 1;
        }
        finally
        {
            // Quits even after a failure, so the quit path runs in every child.
            Player.Quit();
        }
    }

    internal static void RunCase(string name, string saveFolder = null)
    {
        // Runs this same test assembly again with the case name; the path is quoted in case it
        // holds spaces.
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Tests.dll") + "\" " + name)
        {
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        // A fresh save folder per child unless one is given.
        info.Environment["GAME_DATA_PATH"] = saveFolder ?? StartProcess.NewSaveFolder();
        using var process = Process.Start(info);
        // Reads all output before waiting, since a child blocked on a full output pipe would never
        // exit.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // Both are required, and the child's whole output becomes the failure message.
        Assert.True(process.ExitCode == 0 && output.Contains("case passed"), output);
    }

    [Fact]
    public void AHitLowersHealthWithItsEffectAndSound() => RunCase(nameof(HitLowersHealth));

    [Fact]
    public void TheArmorTakesTheHitFirstAndBreaksOff() => RunCase(nameof(ArmorFirstAndBreaks));

    [Fact]
    public void RepeatedHitsToAKillSlowTheGameDownThenItRecovers() => RunCase(nameof(ComboSlowMotion));

    [Fact]
    public void DeathFiresOnDieAndDropsTheIntactHat() => RunCase(nameof(DeathDropsTheHat));

    [Fact]
    public void ABiteWoundsThePlayer() => RunCase(nameof(PlayerWound));

    [Fact]
    public void StateEventsEnterUpdateAndEndOncePerVisitOrCycle() => RunCase(nameof(StateEvents));

    [Fact]
    public void AHitInTheAttackersCooldownLeavesTheVictimOpenToOthers() => RunCase(nameof(AttackerCooldown));

    internal static string Play(params string[] lines)
    {
        // Each line goes through Player.Apply with its output captured, and any "[exception]"
        // fails the case.
        var output = Captured(() =>
        {
            foreach (var line in lines) Player.Apply(line, Console.Out);
        });
        Assert.DoesNotContain("[exception]", output);
        return output;
    }

    // What the game prints while act runs.
    static string Captured(Action act)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            // Restored even when act throws, or later output would go to the discarded writer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Past the attacker's and the victim's cooldowns (0.5 s of game time), in normal time again after a slow motion.
    internal static void Ready()
    {
        // Waits up to 300 frames for a hit stop or slow motion to end.
        for (int i = 0; i < 300 && Time.timeScale < 1f; i++) Play("run 1");
        Play("run 40");
    }

    /// <summary>
    /// Fails unless exactly one normal zombie stands within 0.5 of x = 6.
    /// </summary>
    static GameObject Target() => UnityEngine.Object.FindObjectsOfType<Logic_NormalZombie>().Select(z => z.gameObject)
        .Single(z => Mathf.Abs(z.transform.position.x - 6) < 0.5f);

    // A shot from the player's camp, 3 units left of the target at height y, as a bullet calls it; returns what it hit.
    internal static GameObject Shoot(GameObject target, float y, StringWriter output)
    {
        GameObject hit = null;
        output.Write(Captured(() =>
        {
            var info = DamageInfo.Create(LogicSingleton<Logic_Player>.GO, target, 1, target.transform.position + Vector3.up * y, Vector3.right, 300f);
            // The ray starts 3 units left of the hit point and points right, so it meets whatever
            // lies first at that height: the hat at 1.9, the body at 1.
            ManagerBase<CombatManager>.Instance.DoDirectionAttack(ref info, info.hitpoint - Vector3.right * 3, (BulletImpactRuleData)AssetLoader.Get("Resources/Weapons/ImpactRule"), out hit);
        }));
        return hit;
    }

    static int Health(GameObject go) => go.GetInterface<IHealth>().CurrentHealth.Value;

    static GameObject Hat(GameObject zombie) => zombie.GetInterface<IArmorSlots>().GetAllItem().FirstOrDefault();

    static void HitLowersHealth()
    {
        var zombie = Target();
        Assert.Equal("IronHat", Hat(zombie).name);
        Ready();
        var output = new StringWriter();
        Assert.Same(zombie, Shoot(zombie, 1f, output));
        // The zombie starts at 3; one point of damage leaves 2.
        Assert.Equal(2, Health(zombie));
        Assert.Contains("MasterAudio play 'zombie_hit'", output.ToString());
        Assert.Contains("MasterAudio play 'hit_flesh'", output.ToString()); // the impact rule for the Zombie tag
        Assert.Contains("/Fx_blood_splash", Play("run 1", "look"));
        Play("run 60");
        // It starts within 0.5 of x = 6.
        Assert.InRange(zombie.transform.position.x, 6.2f, 7.5f); // knocked back (UnitGetForce), then stops
    }

    static void ArmorFirstAndBreaks()
    {
        var zombie = Target();
        var hat = Hat(zombie);
        var output = new StringWriter();
        Ready();
        Assert.Same(hat, Shoot(zombie, 1.9f, output));
        // The hat takes the point and the body keeps all 3.
        Assert.Equal(1, Health(hat));
        Assert.Equal(3, Health(zombie));
        Assert.Contains("MasterAudio play 'iron_hit'", output.ToString());
        Assert.Contains("MasterAudio play 'hit_metal'", output.ToString()); // and for the Armor tag
        Assert.Contains("/Fx_metal_spark", Play("run 1", "look"));

        Ready();
        Assert.Same(hat, Shoot(zombie, 1.9f, output));
        Assert.Contains("MasterAudio play 'iron_break'", output.ToString());
        Assert.Null(Hat(zombie));
        Assert.False(hat.transform.IsChildOf(zombie.transform));
        Play("run 150");
        Assert.False(hat.activeInHierarchy, "the broken hat goes back to its pool");

        Ready();
        // With the hat gone, the same height now reaches the body.
        Assert.Same(zombie, Shoot(zombie, 1.9f, output));
        Assert.Equal(2, Health(zombie));
    }

    static void ComboSlowMotion()
    {
        var zombie = Target();
        // Three hits at body height kill the zombie from 3 health, the hat never hit.
        for (int i = 0; i < 3; i++)
        {
            Ready();
            Shoot(zombie, 1f, new StringWriter());
        }
        Play("run 2");
        Assert.Equal(0f, Time.timeScale); // the kill's hit stop (ComboManager's ZombieDie lag); one kill is no max combo (MaxComboCount 5)
        Assert.True(Shake(60) < 0.5f, "no max-combo shake"); // the hits' own shakes alone reach 0.22, with the combo's 0.66
        Play("run 120");
        Assert.Equal(1f, Time.timeScale);
        for (int i = 0; i < 5; i++) GameEntry.ComboManager.AddCombo(); // five kills within resetComboTime, as each kill adds one
        Play("run 2");
        Assert.Equal(0.3f, Time.timeScale, 3); // ComboManager's MaxComb lag through GameEntryBase.SetTimeScale
        Assert.True(Shake(60) > 0.5f, "the max combo shakes the camera");
        Play("run 120");
        Assert.Equal(1f, Time.timeScale);
    }

    // The camera's farthest step off its place over n frames.
    static float Shake(int frames)
    {
        var camera = Camera.main.transform;
        // Rest is taken as the player's x and a height of 1.5.
        var rest = LogicSingleton<Logic_Player>.GO.transform.position.x;
        float most = 0;
        for (int i = 0; i < frames; i++)
        {
            Play("run 1");
            most = Mathf.Max(most, Mathf.Abs(camera.position.x - rest), Mathf.Abs(camera.position.y - 1.5f));
        }
        return most;
    }

    static void DeathDropsTheHat()
    {
        var zombie = Target();
        bool died = false;
        zombie.GetInterface<IDieAble>().OnDie += _ => died = true;
        var output = new StringWriter();
        for (int i = 0; i < 3; i++)
        {
            Ready();
            Shoot(zombie, 1f, output);
        }
        Assert.True(died);
        Assert.Equal(0, Health(zombie));
        Assert.Contains("MasterAudio play 'zombie_die'", output.ToString());
        Assert.Null(Hat(zombie));
        // Only an active pickup within 1 unit of the body counts; Single fails on none or two.
        var drop = UnityEngine.Object.FindObjectsOfType<GroundItem_PickAble>().Single(g => g.gameObject.activeInHierarchy && Mathf.Abs(g.transform.position.x - zombie.transform.position.x) < 1f);
        Assert.Equal("IronHatGround", drop.name);
        Assert.Equal("铁桶", drop.ActiveData.ItemData.ItemName);
    }

    // The target bites the player as its zombie hand would: the player's UnitCombatFxSound shows the wound over the screen,
    // plays its sound, shakes the camera and slows the game (PlayerGetAttack) for a second; the Player tag's impact rule bleeds.
    static void PlayerWound()
    {
        var player = LogicSingleton<Logic_Player>.GO;
        var info = DamageInfo.Create(Target(), player, 1, player.transform.position + Vector3.up, Vector3.left);
        var output = Captured(() => ManagerBase<CombatManager>.Instance.DoAttack(info, (BulletImpactRuleData)AssetLoader.Get("Resources/Weapons/ImpactRule")));
        // The player starts at 5; one bite leaves 4.
        Assert.Equal(4, Health(player));
        Assert.Contains("MasterAudio play 'player_hurt'", output);
        Assert.Contains("MasterAudio play 'hit_flesh'", output);
        // The slowdown shows right after the hit, before any frame runs.
        Assert.Equal(0.4f, Time.timeScale, 3);
        Assert.Contains("/ImportantObjects/UI Form Instances/Fx_wound/Blood ", Play("run 1", "look"));
        Assert.True(Shake(20) > 0.1f, "the wound shakes the camera");
        Play("run 120");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("/Fx_wound/Blood ", Play("look"));
    }

    // The animator state events that the attack and hit states rest on (StateMatchineBase, StateMatchineMultiBase), on a
    // one-second state "a": what each event reports, with its normalized time (a run of updates written once).
    class StateLogic : Logic { }

    static readonly System.Collections.Generic.List<string> Seen = new System.Collections.Generic.List<string>();

    static void Event(string name, AnimatorStateInfo info)
    {
        // Updates in a row keep only the first, with its time, so the expected strings stay short.
        if (name == "update" && (Seen.LastOrDefault()?.StartsWith("update") ?? false)) return;
        // Invariant culture keeps the decimal point a dot on any machine.
        Seen.Add(name + " " + info.normalizedTime.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
    }

    class Single : StateMatchineBase
    {
        public Vector2 Range;
        /// <summary>
        /// Runs on each entry into the state, so every visit uses Range.
        /// </summary>
        protected override void OnEnterInit() => updateRange = Range;
        public override void OnEnter(Animator a, AnimatorStateInfo info, int l) => Event("enter", info);
        public override void OnUpdate(Animator a, AnimatorStateInfo info, int l) => Event("update", info);
        public override void OnEnd(Animator a, AnimatorStateInfo info, int l) => Event("end", info);
    }

    class Multi : StateMatchineMultiBase
    {
        protected override void OnEnter(Animator a, AnimatorStateInfo info, int l) => Event("enter", info);
        protected override void OnUpdate(Animator a, AnimatorStateInfo info, int l) => Event("update", info);
        protected override void OnEnd(Animator a, AnimatorStateInfo info, int l) => Event("end", info);
        protected override void OnInterrupt(Animator a, AnimatorStateInfo info, int l) => Event("interrupt", info);
    }

    // Plays state "a" (looping, or leaving for "b" at exitTime) for the frames given.
    static string Events(StateMachineBehaviour behaviour, bool loop, float exitTime, int frames)
    {
        // Cleared so each call reports only its own state.
        Seen.Clear();
        var go = new GameObject("States");
        go.AddComponent<StateLogic>();
        var a = new AnimatorState { name = "a", loop = loop, behaviours = { behaviour } };
        // An exitTime of 0 means no transition: the state stays.
        if (exitTime > 0) a.transitions.Add(new AnimatorStateTransition { destination = "b", hasExitTime = true, exitTime = exitTime });
        var controller = new RuntimeAnimatorController();
        controller.layers.Add(new AnimatorControllerLayer { states = { a, new AnimatorState { name = "b", loop = true } } });
        go.AddComponent<Animator>().runtimeAnimatorController = controller;
        Play("run " + frames);
        // Destroyed so the next call's animator is the only one reporting.
        UnityEngine.Object.Destroy(go);
        return string.Join(", ", Seen);
    }

    static void StateEvents()
    {
        var once = ScriptableObject.CreateInstance<Single>(); // a range within a frame runs its update once
        once.Range = new Vector2(0.5f, 0.5f);
        Assert.Equal("enter 0.5, update 0.5, end 0.5", Events(once, false, 0, 90));
        var repeat = ScriptableObject.CreateInstance<Single>();
        repeat.Range = new Vector2(0.2f, 0.6f);
        repeat.isRepeat = true;
        // In the looping state the second cycle's events come one full second later: 0.2 becomes
        // 1.2, 0.6 becomes 1.6.
        Assert.Equal("enter 0.2, update 0.2, end 0.6, enter 1.2, update 1.2, end 1.6", Events(repeat, true, 0, 110));
        var exitEnd = ScriptableObject.CreateInstance<Single>(); // ended before it leaves at 1
        exitEnd.Range = new Vector2(0f, 0.5f);
        exitEnd.isExitInvokeEnd = true;
        Assert.Equal("enter 0.0, update 0.0, end 0.5", Events(exitEnd, false, 1, 90));
        var multi = ScriptableObject.CreateInstance<Multi>(); // leaves at 0.5 within its event: the exit ends it
        multi.IsExitInvokeEnd = true;
        multi.StateEvents = new[] { new StateEvents { EventRange = new Vector2(0f, 0.9f) } };
        // The event's range runs to 0.9, but the exit at 0.5 ends it early.
        Assert.Equal("enter 0.0, update 0.0, end 0.5", Events(multi, false, 0.5f, 60));
        var multiOnce = ScriptableObject.CreateInstance<Multi>();
        multiOnce.StateEvents = new[] { new StateEvents { EventRange = new Vector2(0.5f, 0.5f) } };
        Assert.Equal("enter 0.5, update 0.5, end 0.5", Events(multiOnce, false, 0, 90));
    }

    // The target bites the player and, within its attacker cooldown, a second zombie beside the player: no harm to the
    // second, and no wound cooldown either, so the player's shot at it in the same moment wounds it.
    static void AttackerCooldown()
    {
        var player = LogicSingleton<Logic_Player>.GO;
        var target = Target();
        Ready();
        // A second zombie 3 units left of the player.
        var second = ((GARMERO.Item.ItemData)AssetLoader.Get("Resources/Zombies/NormalZombieItem")).CreateLogicGo(player.transform.position + Vector3.left * 3);
        int health = Health(second);
        // Both bites come from the same attacker with no wait between, so the second falls within
        // its cooldown.
        foreach (var victim in new[] { player, second })
            ManagerBase<CombatManager>.Instance.DoAttack(DamageInfo.Create(target, victim, 1, victim.transform.position + Vector3.up, Vector3.left));
        Assert.Equal(4, Health(player));
        Assert.Equal(health, Health(second));
        // Shot without Ready: the refused bite left no wound cooldown on the second zombie.
        Assert.Same(second, Shoot(second, 1f, new StringWriter()));
        Assert.Equal(health - 1, Health(second));
    }
}

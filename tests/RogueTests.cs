using System.Linq;
using System.Text.RegularExpressions;
using GARMERO.GameProgress;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// J22: the rogue run from the main menu's rogue button (Rogue_1, then Rogue_2 from its list; WelvavelRogueData ends the
// run after two stages). Each stage's RogueSpawner puts one weak zombie at x = -7; when it dies (AliveEnemy 0) the
// RogueSpawnWave sends one more, picked by the wave's weight curves; kills give exp (30 a kill, 50 to the first level),
// a level-up pauses with three skill cards, Escape opens the rogue pause with its info page, the wall at x = 12 passes;
// zombie id 1 drops a sun burst and from the second stage on wears the iron hat (RogueSpawnZombieDataCollect).
public class RogueTests
{
    const string Forms = "ImportantObjects/UI Form Instances/";
    const string Storage = Forms + "MenuMain/Root_Storage/";
    /// <summary>
    /// An item is dragged into the bag and confirmed before the rogue button is pressed. The last
    /// line places the pointer that every Fire aims with.
    /// </summary>
    static readonly string[] ToRogue =
    {
        "click " + Forms + "MenuMain/Root_Menu/Button_Storage", "run 5",
        "drag " + Storage + "Storage/Container/UIItem " + Storage + "Bag/ItemSlot", "click " + Storage + "Confirm", "run 5",
        "click " + Forms + "MenuMain/Root_Menu/Button_Rogue", "run 100", "mouse 300 500"
    };
    /// <summary>
    /// Each Fire holds the left button 90 frames, then reloads with R and waits 70 frames.
    /// </summary>
    static readonly string[] Fire = { "button down left", "run 90", "button up left", "key down R", "run 2", "key up R", "run 70" };
    /// <summary>
    /// Walking right for 300 frames passes the wall at x = 12. Clicking NextLevel then moves to the
    /// next stage or ends the run.
    /// </summary>
    static readonly string[] PassWall = { "key down D", "run 300", "key up D", "run 5", "click " + Forms + "GamePass/NextLevel", "run 200" };

    static string Play(params string[][] parts)
    {
        var output = StartProcess.Run(StartProcess.NewSaveFolder(), ToRogue.Concat(parts.SelectMany(p => p)).ToArray());
        Assert.DoesNotContain("[exception]", output);
        return output;
    }

    /// <summary>
    /// Every look starts with the "/GameEntryMono " line. Skip(1) drops the text before the first
    /// look, so looks[i] is the i-th look.
    /// </summary>
    static string[] Looks(string output) => Regex.Split(output, @"(?=^/GameEntryMono )", RegexOptions.Multiline).Skip(1).ToArray();
    /// <summary>
    /// The value stays text so it is compared exactly as printed, e.g. "0.6".
    /// </summary>
    static string Bar(string look) => Regex.Match(look, @"/ExpBar/Slider \(.*\) value ([\d.]+)").Groups[1].Value;
    /// <summary>
    /// The optional "[n]" matches the second and third cards, which print with the same name plus
    /// an index.
    /// </summary>
    static string[] Cards(string look) => Regex.Matches(look, @"/SelectRogueSkill/Container/SelectSkillButton\(Clone\)(?:\[\d\])?/Info .* text ""(.*)""").Select(m => m.Groups[1].Value).ToArray();
    static string[] Lines(params string[] lines) => lines;

    [Fact]
    public void ARunGoesFromTheRogueButtonThroughTwoStagesToRogueComplete()
    {
        var output = Play(Fire, Fire, Fire, Lines("look", "click " + Forms + "SelectRogueSkill/Container/SelectSkillButton(Clone)", "run 90",
            "key down Escape", "run 2", "key up Escape", "run 5", "click " + Forms + "RoguePause/Restart", "run 5", "look",
            "click " + Forms + "RoguePause/Confirm", "run 5"), PassWall, Lines("look"), PassWall, Lines("look", "click " + Forms + "RogueComplete/Main", "run 100", "look"));
        var looks = Looks(output);
        // Exactly two stage scenes load, each one of the four rogue scenes.
        Assert.Equal(2, Regex.Matches(output, @"^\[SceneManager\] load scene Rogue_(FrontYard|Street|Roof|Backyard) ", RegexOptions.Multiline).Count);
        Assert.Equal(3, Cards(looks[0]).Length);
        Assert.Contains("/RoguePause/Info/OtherInfo ", looks[1]);
        Assert.Contains("关卡:1       等级:1", looks[1]);
        Assert.Matches(@"/RoguePause/Info/Container/RogueInfo\(Clone\)/Text .* text "".*:level:1——Add:", looks[1]); // the card picked once
        Assert.DoesNotContain("/IronHat ", looks[0]);
        Assert.Contains("/NormalZombie/Spine/Body/Head/Armor/IronHat ", looks[2]); // id 1's iron hat combine, from the second stage on
        Assert.Contains("/" + Forms + "RogueComplete ", looks[3]);
        Assert.Contains("/" + Forms + "MenuMain/Root_Menu/Button_Rogue ", looks[4]);
        Assert.Contains("/Menu_Prefab/Car/RoguePass (4.00, 3.00, 0.00) sprite rogue_pass", looks[4]); // the hub's car shows the won run
    }

    [Fact]
    public void AKillFillsTheBarAndTheSecondLevelsUpPausedWithThreeCards()
    {
        var looks = Looks(Play(Fire, Lines("look"), Fire, Fire, Lines("look", "run 60", "look")));
        // 30 exp of a 50 exp level: 30 / 50 = 0.6.
        Assert.Equal("0.6", Bar(looks[0])); // 30 of the 50 exp of the first level
        Assert.Contains("/SunBoom ", looks[0]); // id 1's rogue drop
        // The bar reads 1 while the level-up cards wait for a choice.
        Assert.Equal("1", Bar(looks[1]));
        Assert.Equal(3, Cards(looks[1]).Length);
        // The zombie lines are identical 60 frames apart, so nothing moved while the cards were
        // open.
        Assert.Equal(looks[1].Split('\n').Where(l => l.StartsWith("/NormalZombie")), looks[2].Split('\n').Where(l => l.StartsWith("/NormalZombie"))); // paused
    }

    [Fact]
    public void TheWaveBeginsOnlyWhenNoneIsAlive()
    {
        var output = Play(Lines("run 100", "look"), Fire, Lines("run 120", "look"));
        var looks = Looks(output);
        // Only top-level zombie lines are counted; "[n]" covers same-named siblings.
        Assert.Single(Regex.Matches(looks[0], @"^/NormalZombie(\[\d\])? \(", RegexOptions.Multiline)); // the spawner's zombie alone
        // The dead zombie's body still prints, so after one kill the count is 2.
        Assert.Equal(2, Regex.Matches(looks[1], @"^/NormalZombie(\[\d\])? \(", RegexOptions.Multiline).Count); // its body and the wave's
    }

    // The shot-damage card (opened as the debug key K opens it, until it is offered) raises the sniper's 5 to 6; the stage's
    // JianguoQiang wall-nut has its health raised by half for the stage level.
    [Fact]
    public void TheShotDamageCardRaisesTheDamageDealt() =>
        CombatTests.RunCase("RogueTests." + nameof(ShotDamageCard), WeaponTests.SaveWithWeapons());

    /// <summary>
    /// Health is set back to 100 first, so the drop is the damage of this one shot whatever hit the
    /// zombie earlier. 60 frames let the shot land.
    /// </summary>
    static int ShotDrop(IHealth health)
    {
        health.CurrentHealth.Value = 100;
        CombatTests.Play("button down left", "run 1", "button up left", "run 60");
        return 100 - health.CurrentHealth.Value;
    }

    static void ShotDamageCard()
    {
        CombatTests.Play("run 1");
        ManagerBase<LevelManager>.Instance.ChangeScene(SceneType.Rogue);
        // Digit2 is pressed twice before the sniper is checked to be in hand.
        CombatTests.Play("run 100", "key down Digit2", "run 2", "key up Digit2", "run 5", "key down Digit2", "run 2", "key up Digit2", "run 5",
            "mouse 300 500", "run 1");
        Assert.NotNull(GameObject.Find("Player/Spine/Body/Weapon/SniperWeapon"));
        // 10 raised by half: 10 × 1.5 = 15.
        Assert.Equal(15, GameObject.Find("Rogue_Prefab/JianguoQiang").GetComponent<UnitBattleHealth>().MaxHealth); // 10, +50% a stage
        var health = UnityEngine.Object.FindObjectsOfType<Logic_NormalZombie>().Single().gameObject.GetInterface<IHealth>();
        var before = ShotDrop(health);
        // Up to 60 offers are opened. An offer without the wanted card is given up and another
        // opened; the loop ends once the card is clicked. If it is never offered, the check on
        // `after` fails.
        for (int i = 0; i < 60; i++)
        {
            _ = new OnBeginSelectRogueSkill("");
            var card = UnityEngine.Object.FindObjectsOfType<UI_SelectSkillButton>()
                .FirstOrDefault(c => c.transform.Find("Info").GetComponent<TMP_Text>().text == "子弹和Aoe伤害+30%");
            EventSystem.current.Click(card != null ? card.gameObject : GameObject.Find(Forms + "SelectRogueSkill/GiveUp"));
            CombatTests.Play("run 2");
            if (card != null) break;
        }

        CombatTests.Play("run 60");
        var after = ShotDrop(health);
        // Checking a multiple of 5 rather than exactly 5 lets one shot hit more than once.
        Assert.True(before % 5 == 0 && before > 0, "sniper shot took " + before);
        // A multiple of 30 would pass the first check too, so `after % 5 != 0` is needed to prove
        // the raised damage.
        Assert.True(after % 6 == 0 && after % 5 != 0, "with the card it took " + after);
    }
}

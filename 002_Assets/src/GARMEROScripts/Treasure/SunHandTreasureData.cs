/*
 * Treasure asset whose pickup ends the level. Picking it opens the player's sun-hand skill, closes
 * player input with argument 2 and stops all music. OnPickAction publishes a game-pass event
 * carrying the item's sprite and text.
 */
using BelmeLix;
using BelmeLix.Sound;
using UnityEngine;
using VContainer;
using MessagePipe;


[CreateAssetMenu(fileName = "SunHandTreasureData", menuName = "GARMEROFrame/UnitData/Treasure/AwardTreasure", order = 1)]
public class SunHandTreasureData : TreasureData
{
    /// <summary>
    /// These fields stay null until VContainer injects this asset, and both overrides use them
    /// without checks.
    /// </summary>
    [Inject] private IPublisher<OnGamePassEvent> gamepass;

    [Inject] private InputManager _inputManager;
    [Inject] private ISoundManager _soundManager;

    public override void PickTreasure(GameObject trigger, GameObject self)
    {
        base.PickTreasure(trigger, self);
        LogicSingleton<Logic_Player>.Instance.OpenHandSunSkill();
        _inputManager.SetPlayerInputEnable(ControllerState.Close,2);
        _soundManager.StopAllMusic();
    }

    protected override void OnPickAction()
    {
        base.OnPickAction();
        // Name and information are joined by a newline, for example "Key\nOpens the gate".
        gamepass.Publish(new OnGamePassEvent($"{ItemData.ItemName}\n{ItemData.Information}", ItemData.ItemSprite));
    }

    private void NextLevel()
    {
        LevelManager.Instance.NextLevel();
    }

    private void MainMenu()
    {
        LevelManager.Instance.GoToMenu();
    }
}

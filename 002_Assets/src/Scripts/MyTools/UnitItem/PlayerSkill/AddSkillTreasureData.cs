/*
 * A treasure asset that, when picked, grants the player its skill, enables player input, stops all
 * music and publishes a game-pass event; the publisher, input manager and sound manager come from
 * VContainer injection.
 */
using MessagePipe;
using VContainer;
using GARMERO.Sound;
using UnityEngine;

[CreateAssetMenu(fileName = "AddSkillTreasureData", menuName = "GameMain/UnitData/Treasure/AddSkillTreasureData",
    order = 1)]
public class AddSkillTreasureData : Item_Treasure
{
    [Inject] private IPublisher<OnGamePassEvent> gamepass;
    [Inject]private InputManager _inputManager;
    [Inject] private ISoundManager _soundManager;
    public override void PickTreasure(GameObject trigger, GameObject self)
    {
        base.PickTreasure(trigger, self);
        RoleData.Player.AddSkill(PlayerSkill);
        _inputManager.SetPlayerInputEnable(ControllerState.Enable, 2);
        _soundManager.StopAllMusic();
    }

    protected override void OnPickAction()
    {
        base.OnPickAction();

        // The message is name and information joined by a newline, e.g. "Axe\nHeavy swing".
        gamepass.Publish(new OnGamePassEvent( ItemName+"\n"+Information, ItemSprite, true));
    }
}

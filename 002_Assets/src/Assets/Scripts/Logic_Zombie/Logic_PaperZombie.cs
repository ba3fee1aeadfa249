/*
 * A zombie that walks calmly until an order unequips its armor, and then turns angry. Angry plays
 * the angry animation and swaps the walker's move data to ChangeMoveData. After a 1.3 delay it
 * shows EyeLine, plays AngrySound and sets the blackboard flag Angry to true. OnShow resets that
 * flag to false, and Angry unsubscribes itself so it fires at most once per show.
 */
using GARMERO.GameProgress;
using UnityEngine;
using VContainer;

public class Logic_PaperZombie : Logic_Zombie
{
    public UnitMoveData ChangeMoveData;
    public GameObject EyeLine;
    public SoundData AngrySound;

    IWalkAble _walkAble;
    IPlayAnimation _playAnimation;
    IArmorSlots _armorSlots;

    [Inject]
    private LogicManager _logicManager;

    /// <summary>
    /// These are cached once in Awake because OnShow and Angry use them on every show. The armor
    /// slots are looked up in OnShow instead.
    /// </summary>
    void Awake()
    {
        _walkAble = gameObject.GetInterface<IWalkAble>();
        _playAnimation = gameObject.GetInterface<IPlayAnimation>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        _walkAble.EnableMovement();
        _playAnimation.PlayAnimation("noangry");
        _armorSlots = gameObject.GetInterface<IArmorSlots>();
        _armorSlots.OnOrderUnEquip += Angry;
        gameObject.ToolBlackBorad().SetBbData("Angry",false);
    }

    private void Angry(GameObject equipment)
    {
        _playAnimation.PlayAnimation("angry");
        _walkAble.EnableMovement();
        TimeLineManager.AddTimingAction(1.3f, _ =>
        {
            _walkAble.EnableMovement();
            EyeLine.SetActive(true);
            AngrySound?.PlaySound();
            gameObject.ToolBlackBorad().SetBbData("Angry", true);
        });
        GetComponent<UnitWalkEnemy>().unitMoveData = ChangeMoveData;
        _armorSlots.OnOrderUnEquip -= Angry;
    }

    /// <summary>
    /// Removes the blackboard entry and hides EyeLine so that a shown-again object starts calm.
    /// </summary>
    protected override void OnHide()
    {
        gameObject.ToolBlackBorad().RemoveBbData("Angry");
        EyeLine.SetActive(false);
    }
}

/*
 * Shows a dropped item on the ground and removes it after a timeout. Assigning ActiveData stores
 * the item and sets the renderer's sprite from its ItemData. Each show subscribes to the object's
 * pickup event and schedules Release 10 seconds later, which returns the object to the logic pool
 * through the injected LogicManager. A pickup cancels that schedule, and pausing cancels it and
 * returns the object to the pool at once.
 */
using GARMERO;
using GARMERO.Sound;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using VContainer;

/// <summary>
/// 被扔出的物体
/// </summary>
public class GroundItem_PickAble : Logic, IActiveItemData
{
    private ActiveItemData _activeItemData;

    public ActiveItemData ActiveData
    {
        get => _activeItemData;

        set
        {
            _activeItemData = value;
            // Without an assigned renderer the data is still stored, just not displayed.
            if (_spriteRenderer != null)
            {
                _spriteRenderer.sprite = value.ItemData.ItemSprite;
            }
        }
    }


    [SerializeField] private SpriteRenderer _spriteRenderer;

    [Inject] private LogicManager _logicManager;

    protected override void OnInit()
    {
    }

    /// <summary>
    /// Handle of the pending expiry action; OnPicked sets it to -1 after cancelling it.
    /// </summary>
    private int timelinid;

    protected override void OnShow()
    {
        gameObject.GetInterface<IPickedAble>().OnPickedUp += OnPicked;
        timelinid = TimeLineManager.AddTimingAction(10f, Release);
    }

    protected override void OnHide()
    {
    }

    private void Release(TimeAction timeAction)
    {
        ToLogicPool();
    }

    private void OnPicked(GameObject picker)
    {
        TimeLineManager.KillTimingAction(timelinid);
        timelinid = -1;
    }

    private void ToLogicPool()
    {
        _logicManager.BackToLogicPool(gameObject);
    }

    protected override void OnPause()
    {
        TimeLineManager.KillTimingAction(timelinid);
        ToLogicPool();
    }

    protected override void OnResume()
    {
    }
}

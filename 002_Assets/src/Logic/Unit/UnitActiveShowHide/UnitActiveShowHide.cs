/*
 * Gates this unit's ILogic with a pooled trigger: Show spawns the trigger at the unit and
 * subscribes to it, and a player entering resumes the logic while leaving pauses it. FixedUpdate
 * keeps the trigger on the unit, and Hide unsubscribes and returns it to the pool.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class UnitActiveShowHide : UnitBase
{
    [SerializeField] private UnitActiveShowHideData _unitActiveShowHideData;

    private ITriggerObj _triggerObj;

    /// <summary>
    /// Null while no trigger is active.
    /// </summary>
    private GameObject TriggerObject => _triggerObj?.GetGameObject();

    public override void Show()
    {
        _triggerObj = _unitActiveShowHideData.HideShowTrigger.CreateTrigger(transform.position,
            name: $"{gameObject.name}:ShowHideTigger");
        _triggerObj.SubTriggerCallBack(PlayerJoin);
        _triggerObj.SubExitTriggerCallBack(PlayerExit);
    }

    void PlayerJoin(GameObject player)
    {
        gameObject.GetInterface<ILogic>().Resume();
    }

    void PlayerExit(GameObject player)
    {
        gameObject.GetInterface<ILogic>().Pause();
    }

    void FixedUpdate()
    {
        if (_triggerObj != null)
        {
            // Moves the trigger with the unit each physics step, so the enter and exit zone
            // follows it.
            _triggerObj.GetGameObject().transform.position = transform.position;
        }
    }


    public override void Hide()
    {
        if (_triggerObj != null)
        {
            _triggerObj.UnSubTriggerCallBack(PlayerJoin);
            _triggerObj.UnSubExitTriggerCallBack(PlayerExit);
            _unitActiveShowHideData.HideShowTrigger.BackToPool(_triggerObj);
            // Clearing the reference stops FixedUpdate from moving a trigger that is back in the
            // pool.
            _triggerObj = null;
        }
    }

    /// <summary>
    /// Requires a live trigger from Show, since _triggerObj is used here without a null check.
    /// </summary>
    public void Disable()
    {
        _triggerObj.UnSubTriggerCallBack(PlayerJoin);
        _unitActiveShowHideData.HideShowTrigger.BackToPool(_triggerObj);
        _triggerObj = null;
        enabled = false;
    }
}

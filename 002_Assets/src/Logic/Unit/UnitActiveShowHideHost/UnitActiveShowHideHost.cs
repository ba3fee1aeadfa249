/*
 * Keeps a pooled trigger following the unit while it is shown: Show creates it at the unit's
 * position, FixedUpdate moves it and resizes it each physics step, and Hide returns it to the pool
 * and clears the reference.
 */
using UnityEngine;

public class UnitActiveShowHideHost : UnitBase
{
    public TriggerData UnitActiveShowHideHostTrigger;
    private ITriggerObj _triggerObj;

    public override void Show()
    {
        _triggerObj = UnitActiveShowHideHostTrigger.CreateTrigger(transform.position,
            name: $"{gameObject.name}:ShowHideTiggerHost");
    }

    void FixedUpdate()
    {
        if (_triggerObj != null)
        {
            _triggerObj.GetGameObject().transform.position = transform.position;
            // The radius tracks the camera view: a view size x of 10 gives a radius of 12.
            _triggerObj.SetColliderRadius(LogicSingleton<Logic_Camera>.Instance.GetCameraViewSize().x + 2);
        }
    }


    public override void Hide()
    {
        UnitActiveShowHideHostTrigger.BackToPool(_triggerObj);
        _triggerObj = null;
    }
}

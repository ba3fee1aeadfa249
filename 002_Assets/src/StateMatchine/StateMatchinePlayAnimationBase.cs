/*
 * On entering a state, finds an IPlayAnimation on the state's game object and caches it for
 * subclasses; if none is found it logs and leaves the field unchanged.
 */
using UnityEngine;

public abstract class StateMatchinePlayAnimationBase : StateMatchineBase
{
    protected IPlayAnimation _PlayerAnimation;


    protected override void OnEnterInit()
    {
        base.OnEnterInit();

        if (_gameObject.TryGetInterface<IPlayAnimation>(out var iplayAnimation))
        {
            _PlayerAnimation = iplayAnimation;
        }
        else
        {
            Debug.Log("没有找到iUnitAnimation单元接口");
        }
    }
}

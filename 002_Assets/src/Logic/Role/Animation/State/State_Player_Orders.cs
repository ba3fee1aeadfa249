/*
 * Animator state behaviours that link player input to actions only while their state is active.
 * The reload, rush and straight-melee states subscribe to input events on enter and unsubscribe on
 * exit, so presses outside the state reach none of them. The shoot state instead polls the fire
 * input on entry and every update. Each state reaches the owner object's abilities through
 * interface lookups on the shared game object.
 */
using UnityEngine;

public class State_Player_OrderReload: StateMatchinePlayAnimationBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        // This subscription has to be paired with the removal in OnExit, or Reload would keep
        // running on reload input after the state is left.
        GameEntry.InputManager.PlayerInput.onReloadStart += Reload;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        GameEntry.InputManager.PlayerInput.onReloadStart -= Reload;
    }

    private void Reload()
    {
        // Plays "reload" through the owner's IPlayAnimation, found by the lookup at call time.
        _gameObject.TryGetInterfaceRunAction<IPlayAnimation>(animation=>animation.PlayAnimation("reload"));
    }
}

public class State_Player_OrderRush : StateMatchinePlayAnimationBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntry.InputManager.PlayerInput.onRushStart += Rush;
    }

    private void Rush()
    {
        // Looked up on each rush press, so the owner must expose IRushAble whenever this state is
        // active.
        _gameObject.GetInterface<IRushAble>().BeginRush();
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        GameEntry.InputManager.PlayerInput.onRushStart -= Rush;
    }

    /// <summary>
    /// A second unsubscribe path for when the behaviour is disabled without OnExit running;
    /// removing a handler that was never added is harmless for C# events.
    /// </summary>
    private void OnDisable()
    {
        if (GameEntry.InputManager != null)
        {
            GameEntry.InputManager.PlayerInput.onRushStart -= Rush;
        }
    }

}

public class State_Player_OrderShoot : StateMatchinePlayAnimationBase
{
    private bool isfire;
    
    private IShootAble _shootAble;
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The shooting attack is looked up once per entry, so a weapon change mid-state is not
        // seen until the next entry.
        _shootAble = _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IShootAble>();
        Fire();
    }
    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);
        Fire();
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isfire = false;
    }

    /// <summary>
    /// Shoots only when a shooting weapon exists, fire input is held and the weapon allows it;
    /// since this runs every update, any fire-rate limit has to come from CanShoot.
    /// </summary>
    private void Fire()
    {
        if (_shootAble == null) return;
        if(isfire)return;
        if (!GameEntry.InputManager.PlayerInput.IsFire) return;
        if(!_shootAble.CanShoot())return;
        _shootAble.Shoot();
    }
}


public class State_Player_OrderStreightMelee:StateMatchinePlayAnimationBase
{
    public NextAnimation StreightMeleeAnimationName;
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        GameEntry.InputManager.PlayerInput.onMeleeStart += Melee;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        GameEntry.InputManager.PlayerInput.onMeleeStart -= Melee;
    }

    private void Melee()
    {
        // Plays the configured straight-melee animation by name when the melee input starts while
        // this state is active.
        _PlayerAnimation.PlayAnimation(StreightMeleeAnimationName.animationName);
    }
}

/*
 * Plays a unit's configured hit, death and target-change feedback from a CombatFxSoundData asset.
 * Show subscribes the handlers to the target, death and hit events of the matching interfaces that
 * the GameObject provides, and Hide removes them. Show and Hide should be called in pairs, because
 * a second Show adds each handler again, and that handler then runs twice per event. Awake stores
 * every handler as a delegate field, so Show and Hide rely on Awake having run. A hit plays
 * sounds, effects, buffs, an animation, a camera shake and a game lag; a death does the same and
 * may also add a combo.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;

public class UnitCombatFxSound : UnitBase
{
    public string Info = "我已了解";
    [SerializeField] private CombatFxSoundData combatData;

    /// <summary>
    /// This holds the time of the last target-change sound. For example, after a sound at 5.0s, a
    /// change at 5.8s gives 0.8, which is not more than 1, so it is skipped; a change at 6.2s
    /// plays.
    /// </summary>
    private float beforeChangeAimSoundTime = 0;

    private System.Action<IPlayAnimation> onGetAttackAnimation;
    private System.Action<IPlayAnimation> onDieAnimation;

    private System.Action<IHaveTarget> onAddChangeAim;
    private System.Action<IDieAble> onAddDie;
    private System.Action<IGetAttackAble> onAddGetAttack;

    private System.Action<IHaveTarget> onRemoveChangeAim;
    private System.Action<IDieAble> onRemoveDie;
    private System.Action<IGetAttackAble> onRemvoeGetAttack;

    private void OnChangeAim(GameObject target)
    {
        // A null target plays nothing and leaves the timer unchanged.
        if (target != null)
        {
            if (Time.time - beforeChangeAimSoundTime <= 1) return;
            if (combatData == null) return;
            combatData.OnChangeAimSound.PlaySounds(gameObject.transform.position);
            beforeChangeAimSoundTime = Time.time;
        }
    }

    private void OnDieFunction(DamageInfo damageInfo)
    {
        if (combatData.OnDieSound != null && combatData.OnDieSound.Length > 0)
            combatData.OnDieSound.PlaySounds(transform.position, 1, gameObject);


        if (combatData.OnDieFx != null)
            combatData.OnDieFx.PlayFxes(damageInfo.hitpoint, direction: damageInfo.direction,
                transform);


        if (combatData.OnDieBuff != null)
            for (int i = 0; i < combatData.OnDieBuff.Length; i++)
                BuffExtension.AddBuff(gameObject, combatData.OnDieBuff[i]);


        // The death animation goes through the same interface lookup that Show uses for
        // subscriptions.
        gameObject.TryGetInterfaceRunAction(onDieAnimation);
        if (combatData.IsCombo) GameEntry.ComboManager.AddCombo();
        // The shake and the lag run on every death, whether or not the data sets them. Forget
        // discards the UniTask, so the handler does not wait for the lag to end.
        LogicSingleton<Logic_Camera>.Instance.ShakeCamera(combatData.OnDieShakeData);
        ManagerBase<ComboManager>.Instance.LagGame(combatData.OnDieLagType, combatData.DieLagPermission)
            .Forget();
    }

    private void OnGetAttackFunction(DamageInfo damageInfo)
    {
        // Any exception is logged with the object's name and then rethrown unchanged, so the
        // caller still receives it.
        try
        {
            if (combatData.OnGetAttackSound != null)
                combatData.OnGetAttackSound.PlaySounds(transform.position);
            if (combatData.OnGettAttackFx != null)
                combatData.OnGettAttackFx.PlayFxes(damageInfo.hitpoint, direction: damageInfo.direction,
                    transform);
            if (combatData.OnGetAttackBuff != null)
                for (int i = 0; i < combatData.OnGetAttackBuff.Length; i++)
                    BuffExtension.AddBuff(gameObject, combatData.OnGetAttackBuff[i]);

            gameObject.TryGetInterfaceRunAction(onGetAttackAnimation);

            LogicSingleton<Logic_Camera>.Instance.ShakeCamera(combatData.OnGetAttackShakeData);
            ManagerBase<ComboManager>.Instance
                .LagGame(combatData.OnGetAttackLagType, combatData.GetAttackLagPermission).Forget();
        }
        catch (System.Exception)
        {
            Debug_M.Log(gameObject.name + ",报错");
            throw;
        }
        

    }

    private void OnGetAttackAnimation(IPlayAnimation animation)
    {
        // A null or empty animation name skips playback.
        if (combatData.OnGetAttackAnimation != null && combatData.OnGetAttackAnimation.Length > 0)
            animation.PlayAnimation(combatData.OnGetAttackAnimation);
    }

    private void OnDieAnimation(IPlayAnimation animation)
    {
        if (combatData.OnDieAnimation != null && combatData.OnDieAnimation.Length > 0)
            animation.PlayAnimation(combatData.OnDieAnimation);
    }

    private void Awake()
    {
        onGetAttackAnimation = OnGetAttackAnimation;
        onDieAnimation =      OnDieAnimation;

        onAddChangeAim =      AddChangeAim;
        onAddDie =            AddDie;
        onAddGetAttack =      AddAttack;

        onRemoveChangeAim = RemoveChangeAim;
        onRemoveDie = RemoveDie;
        onRemvoeGetAttack = RemoveAttack;
    }


    private void RemoveChangeAim(IHaveTarget iHaveTarget)
    {
        iHaveTarget.OnTargetChanged -= OnChangeAim;
    }

    private void AddChangeAim(IHaveTarget iHaveTarget)
    {
        iHaveTarget.OnTargetChanged += OnChangeAim;
    }

    private void AddAttack(IGetAttackAble igetattack)
    {
        igetattack.OnGetAttack += OnGetAttackFunction;
    }

    private void AddDie(IDieAble dieAble)
    {
        dieAble.OnDie += OnDieFunction;
    }

    private void RemoveAttack(IGetAttackAble igetattack)
    {
        igetattack.OnGetAttack -= OnGetAttackFunction;
    }

    private void RemoveDie(IDieAble dieAble)
    {
        dieAble.OnDie -= OnDieFunction;
    }

    public override void Show()
    {
        gameObject.TryGetInterfaceRunAction(onAddChangeAim);
        gameObject.TryGetInterfaceRunAction(onAddDie);
        gameObject.TryGetInterfaceRunAction(onAddGetAttack);
    }

    /// <summary>
    /// This removes exactly the handlers that Show added, through the same cached delegates.
    /// </summary>
    public override void Hide()
    {
        gameObject.TryGetInterfaceRunAction(onRemoveChangeAim);
        gameObject.TryGetInterfaceRunAction(onRemoveDie);
        gameObject.TryGetInterfaceRunAction(onRemvoeGetAttack);
    }
}

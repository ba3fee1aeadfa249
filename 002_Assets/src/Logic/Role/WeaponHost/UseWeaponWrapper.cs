/*
 * Receives calls, such as animation events, and forwards them to the owner's current melee or
 * shooting attack; it also handles melee charge and release from the player's melee input. Each
 * attack hook looks the weapon up again and logs a warning instead of throwing when none is found.
 * The play-animation interface is cached in Awake, so the charge and release helpers depend on it
 * existing at that point.
 */
using UnityEngine;

public class UseWeaponWrapper : MonoBehaviour
{
    IEquipAbleSlots _equipAbleSlots;

    private IPlayAnimation _playAnimation;
    private void Awake()
    {
        _equipAbleSlots = gameObject.GetInterface<IEquipAbleSlots>();
        _playAnimation = gameObject.GetInterface<IPlayAnimation>();
    }

    public T GetAttack<T>() where T : class, IInterface
    {
        // Queries the weapon slots on every call rather than caching them, so a weapon change is
        // picked up on the next call.
        return gameObject.GetInterface<IWeaponSlots>().GetAttackByType<T>();
    }
    // 近战攻击开始前摇
    public void OnMeleeAttackShakeBegin()
    {
        // Each of the hooks below follows the same pattern: fetch the attack of the needed type,
        // call the matching phase, or warn if it is missing.
        var weapon = GetAttack<IMeleeAttack>();
        if (weapon != null)
        {
            weapon.AttackShakeBegin();
        }
        else
        {
            Debug.LogWarning("No IMeleeAttack instance found.");
        }
    }
    // 近战攻击开始
    public void OnMeleeAttackStart()
    {
        var weapon = GetAttack<IMeleeAttack>();
        if (weapon != null)
        {
            weapon.AttackStart();
        }
        else
        {
            Debug.LogWarning("No IMeleeAttack instance found.");
        }
    }

    // 近战攻击结束
    public void OnMeleeAttackStop()
    {
        var weapon = GetAttack<IMeleeAttack>();
        if (weapon != null)
        {
            weapon.AttackStop();
        }
        else
        {
            Debug.LogWarning("No IMeleeAttack instance found.");
        }
    }

    // 近战攻击后摇
    public void OnMeleeAttackShakeEnd()
    {
        var weapon = GetAttack<IMeleeAttack>();
        if (weapon != null)
        {
            weapon.AttackShakeEnd();
        }
        else
        {
            Debug.LogWarning("No IMeleeAttack instance found.");
        }
    }
    
    // 射击开始前摇
    public void OnShootAttackShakeBegin()
    {
        var weapon = GetAttack<IShootAble>();
        if (weapon != null)
        {
            weapon.AttackShakeBegin();
        }
        else
        {
            Debug.LogWarning("No IMeleeAttack instance found.");
        }
    }
    // 射击开始
    public void OnShootAttackStart()
    {
        var weapon = GetAttack<IShootAble>();
        if (weapon != null)
        {
            weapon.AttackStart();
        }
        else
        {
            Debug.LogWarning("No IMeleeAttack instance found.");
        }
    }

    // 射击结束
    public void OnShootAttackStop()
    {
        var weapon = GetAttack<IShootAble>();
        if (weapon != null)
        {
            weapon.AttackStop();
        }
        else
        {
            Debug.LogWarning("No IMeleeAttack instance found.");
        }
    }

    // 射击后摇
    public void OnShootAttackShakeEnd()
    {
        var weapon = GetAttack<IShootAble>();
        if (weapon != null)
        {
            weapon.AttackShakeEnd();
        }
        else
        {
            Debug.LogWarning("No IMeleeAttack instance found.");
        }
    }
    
    
    public void MeleeCharge(string animationName)
    {
        // Plays the charge animation only while melee is held, and returns quietly if no
        // play-animation interface was found.
        if (!GameEntry.InputManager.PlayerInput.IsMelee) return;
        if (_playAnimation == null) return;
        _playAnimation.PlayAnimation(animationName);
    }

    /// <summary>
    /// 这个只能直接触发下一个动画
    /// </summary>
    public void MeleeJudgeRelease(string attackAnimation)
    {
        // Fires only once melee is no longer held, that is, after release; the numbered logs show
        // whether this branch ran.
        if (!GameEntry.InputManager.PlayerInput.IsMelee)
        {
            _playAnimation.PlayAnimation(attackAnimation);
            Debug_M.Log("MeleeJudgeRelease:2");
        }

        Debug_M.Log("MeleeJudgeRelease:1");
    }
    public void MeleeRelease(float releaseNormalize)
    {

    }
    
    public void UseShoot()
    {
        // Fires a normal shot through the role tool, the same path used by
        // State_Player_TriggerShoot.
        gameObject.ToolRole().Shoot();
    }

    public void ChargeShoot(string floatAnimationName)
    {
        // The named animator float is read as the charge amount and passed to the charged shot.
        gameObject.ToolRole().ChargeShoot(_playAnimation.GetFloatAnimation(floatAnimationName));
    }
}

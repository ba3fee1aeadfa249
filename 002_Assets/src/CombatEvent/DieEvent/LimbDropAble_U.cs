/*
 * A detachable limb that passes each attack on to its zombie with zero damage and detaches itself
 * 0.1 s after its own death. Show subscribes to the object's death and attack events. An important
 * limb also kills the zombie before the delayed detach. Hide cancels any pending detach.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using VContainer;


/// <summary>
/// 如果是可重要的肢体，那么死亡后延迟一段时间分离
/// 死亡也会分离
/// </summary>
public class LimbDropAble_U : LimbBase
{
    [SerializeField]
    bool isImportant;
    /// <summary>
    /// Handle of the pending timing action; 0 once it has run or none is queued.
    /// </summary>
    private int _timeAction;

    public override void Show()
    {
        base.Show();

        this.gameObject.GetInterface<IDieAble>().OnDie += Die;
        this.gameObject.GetInterface<IGetAttackAble>().OnGetAttack += GetAttack;

        _timeAction = 0;
    }


    public void GetAttack(DamageInfo damageInfo)
    {
        Debug_M.Log("LimbDropAble_U force:" + damageInfo.strenth + "");
        var zombieDamageInfo = damageInfo;
        // The attack is retargeted to Zombie with damage 0 before it goes to CombatManager.
        zombieDamageInfo.ChangeVicitim(Zombie).ChangeDamage(0);
        GameEntry.CombatManager.DoAttack(zombieDamageInfo);
    }

    public void Die(DamageInfo damageInfo)
    {
        if (isImportant)
        {
            // The zombie dies immediately; the limb itself still waits for the delayed Disconnect.
            Zombie.GetInterface<IDieAble>().Die(damageInfo);
            _timeAction = TimeLineManager.AddTimingAction(0.1f, (_) =>
            {
                Disconnect(damageInfo);
                _timeAction = 0;

            });

        }

        else
        {
            _timeAction = TimeLineManager.AddTimingAction(0.1f, (_) =>
            {
                Disconnect(damageInfo);
                _timeAction = 0;

            });

        }

    }


    public override void Hide()
    {
        base.Hide();
        TimeLineManager.KillTimingAction(_timeAction);

    }


}

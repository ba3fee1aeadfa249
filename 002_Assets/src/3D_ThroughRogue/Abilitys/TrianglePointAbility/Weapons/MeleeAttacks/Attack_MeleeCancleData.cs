/*
 * Melee attack asset. From AttackStart until it is stopped, it keeps a pooled trigger at the hold
 * point, stretched to the attack point and turned toward it. Trigger hits run OnTriggerTarget,
 * which works out knockback and damage and asks the combat manager for a directional attack.
 * Touching armour while HitArmorBack is set cancels the swing and can play a cancel animation. The
 * loop ends on AttackStop, holder death, a cleared isAttacking flag or bullet-token cancellation,
 * then unsubscribes its callbacks and pools the trigger. InitAttack must run first so that
 * _dieAble is set.
 */
using Combat = GARMERO.Combat;
using GARMERO;
using Cysharp.Threading.Tasks;
using UnityEngine;

[CreateAssetMenu(fileName = "Attack_MeleeCancleData", menuName = "GARMEROFrame/UnitData/Weapon/Attack_MeleeCancleData", order = 1)]
public class Attack_MeleeCancleData : AttackData<Attack_MeleeCancleData>, IMeleeAttack
{
    #region 需要序列化的数据
    public TriggerData MeleeTriggerData; //近战攻击 2DTrigger数据
    public float Force; //击退的力量
    public BulletImpactRuleData BulletImpactRuleData; //子弹撞击规则数据
    public bool HitArmorBack; //是否碰到铠甲反弹攻击
    public string CancleAnimation; //碰到铠甲后播放的取消攻击动画
    public int Damage; //伤害
    /// <summary>
    /// Unity does not serialize readonly fields, so this 0.5 wound cooldown cannot be tuned per
    /// asset.
    /// </summary>
    public readonly float WoundCD = 0.5f;
    #endregion

    #region 中间数据变量
    private Vector3 _attackDiretion; //攻击的方向
    private bool isCancle; //是否取消攻击

    #endregion



    #region 注入

    [VContainer.Inject] private WelvavelRogueData welvavelRogueData;

    #endregion
 

    private IDieAble _dieAble;
    /// <summary>
    /// Holds the attack point's position from the previous loop pass. Knockback follows the attack
    /// point's movement since then.
    /// </summary>
    private Vector3 _beforeMeleePos;
    
    public override AttackData InitAttack(GameObject weapon,GameObject holder)
    {
        var selfdata = base.InitAttack(weapon, holder);
        // The flag is reset here and in AttackStart because AttackStop and armour hits leave it
        // true on this reused asset.
        isCancle = false;
        _dieAble = holder.GetInterface<IDieAble>();
        return selfdata;
    }

    public override void AttackStart()
    {
        base.AttackStart();
        isCancle = false;
        SpawnAttackFx_Sounds();
        //战斗链接到这个，持续攻击直到不攻击了
        Attacking().Forget();
    }

    protected override void ShakeCamera()
    {
        var attackdir = AttackPointTra.position - HoldPointTra.position;
        var value = attackdir.normalized;
        Logic_Camera.Instance.ShakeCamera_ChangeValue(SelfData.ShakeCameraData, 0, new Vector3(-value.x, value.y, value.z));
    }

    protected async UniTask Attacking()
    {
        var towardVec = AttackPointTra.position - HoldPointTra.position;
        var attackDiretion = towardVec.normalized;
        //伤害CampType
        var damaged_camp = holder.ToolCombat().GetCampType();
        // Mathf.Sign returns 1 for 0, so a purely vertical swing builds a right-facing trigger.
        var meleeTrigger = SelfData.MeleeTriggerData.CreateTrigger(HoldPointTra.position, (int)Mathf.Sign(attackDiretion.x), null, damaged_camp, $"{holder},AttackTrigger:");
        meleeTrigger.SubTriggerCallBack(OnTriggerTarget);
        meleeTrigger.SubTriggerCallBack(OnHit);

        // Before the first pass, knockback is measured from the hold point.
        _beforeMeleePos = HoldPointTra.transform.position;
        while (!isCancle && isAttacking && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Bullet))
        {
            towardVec = AttackPointTra.transform.position - HoldPointTra.transform.position;
            attackDiretion = towardVec.normalized;
            meleeTrigger.GetGameObject().transform.position = HoldPointTra.transform.position;
            meleeTrigger.GetGameObject().transform.rotation = MyTools.Angle.RotateToDirection(meleeTrigger.GetGameObject().transform.rotation, attackDiretion);
            _beforeMeleePos = AttackPointTra.transform.position;
            var dis = Vector2.Distance(AttackPointTra.position, HoldPointTra.position);
            // The collider spans the hold-to-attack distance at 0.2 thickness; points 1.5 apart
            // give 1.5 by 0.2.
            meleeTrigger.SetCollderSize(new Vector3(dis,0.2f, 0));
            if(_dieAble!=null && _dieAble.IsDie)
                isCancle = true;
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Bullet));
        }

        // Callbacks are removed before pooling so that a reused trigger does not call back into
        // this attack.
        meleeTrigger.UnSubTriggerCallBack(OnTriggerTarget);
        meleeTrigger.UnSubTriggerCallBack(OnHit);
        SelfData.MeleeTriggerData.BackToPool(meleeTrigger);
    }

    public override void AttackStop()
    {
        base.AttackStop();
        isCancle = true;
    }

    private void OnTriggerTarget(GameObject hit)
    {
        //击退的方向
        var dir = (Vector2)AttackPointTra.transform.position - (Vector2)_beforeMeleePos;
        dir = dir.normalized;
        //击退的力量加个随机
        var force = SelfData.Force * Random.Range(0.7f, 1.3f);
        int damage = SelfData.Damage;
        if (holder.ToolCombat().GetCampType() == Combat.CampType.Player)
        {
            // Player damage is scaled by the melee rogue multiplier and truncated to int.
            damage = (int)(damage * SelfData.welvavelRogueData.GetRogueData(RogueType.增加近战伤害)
                .GetResultValue());
        }
        var damageInfo =
            DamageInfo.Create(holder, null, damage, hit.transform.position, dir,
                force, WoundCD);
        if (GameEntry.CombatManager.DoDirectionAttack(ref damageInfo, HoldPointTra.position,
                SelfData.BulletImpactRuleData, out var damagedObj))
        {
            ShakeCamera();
        }
        //铠甲击中反弹
        if (SelfData.HitArmorBack && damagedObj !=null&& damagedObj.TryGetInterface(out IArmor _))
        {
            isCancle = true;
            // The animation plays only when a non-empty name is set.
            if (SelfData.CancleAnimation != null && SelfData.CancleAnimation.Length > 0)
            {
                holder.GetInterface<IPlayAnimation>().PlayAnimation(SelfData.CancleAnimation);
            }
        }
    }

    
}

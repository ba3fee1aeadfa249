/*
 * Lets a separate object stand in for Parent in health, death and hit handling. Every IHealth,
 * IDieAble and IGetAttackAble member is forwarded to Parent's own implementations, found once in
 * Awake, so damage dealt to this object lands on Parent.
 */
using System;
using UnityEngine;

public class MonoTransfomDamage : MonoBehaviour, IHealth, IDieAble, IGetAttackAble
{
    [SerializeField] private GameObject Parent;

    private IHealth _ihealth;
    private IDieAble _dieAble;
    private IGetAttackAble _getAttackAble;
    private void Awake()
    {
        _ihealth = Parent.GetInterface<IHealth>();
        _dieAble = Parent.GetInterface<IDieAble>();
        _getAttackAble = Parent.GetInterface<IGetAttackAble>();
    }

    #region  IHealth Interface
    public int MaxHealth { get { return _ihealth.MaxHealth; } set { _ihealth.MaxHealth = value; } }

    public GARMERO.Data.IntegerVariable CurrentHealth { get { return _ihealth.CurrentHealth; } set { _ihealth.CurrentHealth = value; } }

    public void DoDelta(DamageInfo dealta)
    {
        _ihealth.DoDelta(dealta);
    }
    public bool IsHealthEmpty()
    {
        return _ihealth.IsHealthEmpty();
    }

    public bool IsFullHealth()
    {
        return _ihealth.IsFullHealth();
    }

    public void ResetHealth(int? maxHealth = null)
    {
        _ihealth.ResetHealth(maxHealth);
    }
    #endregion

    #region  IDieAble Interface
    public bool IsDie { get { return _dieAble.IsDie; } set { _dieAble.IsDie = value; } }
    /// <summary>
    /// Subscriptions go straight onto Parent's event, so handlers added here fire whenever Parent
    /// dies, however that death is triggered.
    /// </summary>
    public event Action<DamageInfo> OnDie { add { _dieAble.OnDie += value; } remove { _dieAble.OnDie -= value; } }
    public void Die(DamageInfo damageInfo)
    {
        _dieAble.Die(damageInfo);
    }
    #endregion

    #region IGetAttackAble Interface
    public DamageInfo DamageInfo { get { return _getAttackAble.DamageInfo; } set { _getAttackAble.DamageInfo = value; } }
    public event Action<DamageInfo> OnGetAttack { add { _getAttackAble.OnGetAttack += value; } remove { _getAttackAble.OnGetAttack -= value; } }
    public void GetAttack(DamageInfo damageInfo)
    {
        _getAttackAble.GetAttack(damageInfo);
        Debug_M.Log("伤害转移收到伤害");
    }

    #endregion


    /// <summary>
    /// Copies Parent's layer every frame, so layer-based collision and filtering treat this object
    /// like Parent even after Parent's layer changes.
    /// </summary>
    private void Update()
    {
        this.gameObject.layer = Parent.layer;
    }
}

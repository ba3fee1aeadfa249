/*
 * Builds and recycles trigger objects for one asset's settings. CreateTrigger takes a live object
 * from this asset's pool or creates a new one bound to this asset, then sets its name, position,
 * facing and target layers and activates it. BackToPool returns each object, deactivated and with
 * its callbacks cleared, to the pool of the asset that created it. Already-destroyed pooled
 * objects are skipped on reuse, and OnQuitGame destroys the ones still pooled.
 */
using System;
using System.Collections.Generic;
using GARMERO.Combat;
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 触发器数据：按配置生成 TriggerObj(带 Trigger 碰撞体的物体)，用完 BackToPool 回到这份数据的对象池。
/// 要找的层：传了 LayerMask 就用它；否则传了阵营就用这个阵营能攻击的层；都没传用 AimLayerMask。
/// </summary>
[CreateAssetMenu(fileName = "TriggerData", menuName = "GameMain/Trigger/TriggerData", order = 1)]
public class TriggerData : ScriptDataBase
{
    public enum TriggerShape
    {
        Box,
        Circle,
    }

    /// <summary>
    /// 2D 触发器(Physics2D，只看 xy)还是 3D 触发器
    /// </summary>
    public bool Is2D = true;

    /// <summary>
    /// 形状：盒子，或圆(3D 为球)
    /// </summary>
    public TriggerShape Shape = TriggerShape.Box;

    /// <summary>
    /// 盒子的大小(2D 只用 xy)
    /// </summary>
    public Vector3 Size = Vector3.one;

    /// <summary>
    /// 圆/球的半径
    /// </summary>
    public float Radius = 0.5f;

    /// <summary>
    /// 碰撞体相对物体的偏移(+x 是朝向的前方)
    /// </summary>
    public Vector3 Center;

    /// <summary>
    /// 没有传 LayerMask 和阵营时要找的层
    /// </summary>
    public LayerMask AimLayerMask;

    /// <summary>
    /// 按阵营找层时只找这些 CampTag 的层，None 为全部
    /// </summary>
    public CampTag AimCampTag = CampTag.None;

    /// <summary>
    /// 触发器物体自己所在的层(默认 Ignore Raycast，射线打不到它)
    /// </summary>
    public int Layer = 2;

    /// <summary>
    /// The pool is not serialized, so pooled objects never end up in the asset; Pool creates it on
    /// first use.
    /// </summary>
    [NonSerialized] private Stack<TriggerObj> _pool;

    /// <summary>
    /// 生成一个触发器
    /// </summary>
    /// <param name="pos">位置</param>
    /// <param name="dir">朝向，小于 0 朝左(绕 y 翻转)，否则朝右</param>
    /// <param name="aimLayerMask">要找的层</param>
    /// <param name="camp">为这个阵营找它能攻击的层(aimLayerMask 为空时)</param>
    /// <param name="name">物体名字，为空用数据名</param>
    public ITriggerObj CreateTrigger(Vector3 pos, int dir = 1, LayerMask? aimLayerMask = null, CampType? camp = null,
        string name = null)
    {
        var trigger = TakeFromPool();
        if (trigger == null)
        {
            var go = new GameObject();
            trigger = go.AddComponent<TriggerObj>();
            // Only new objects get SetData. Pooled ones are already bound to this asset and just
            // get TriggerReset.
            trigger.SetData(this);
        }
        else
        {
            trigger.TriggerReset();
        }

        var obj = trigger.gameObject;
        obj.name = string.IsNullOrEmpty(name) ? this.name : name;
        obj.transform.position = pos;
        // A dir of 0 faces right.
        trigger.SetDirection(dir < 0 ? Vector3.left : Vector3.right);
        trigger.SetAimLayerMask(GetAimLayerMask(aimLayerMask, camp));
        // This is cleared before activation so that a later BackToPool accepts the object again.
        trigger.InPool = false;
        obj.SetActive(true);
        return trigger;
    }

    /// <summary>
    /// 触发器用完放回对象池(放回生成它的那份数据；空的、已销毁的、已在池里的不处理)。回调会被清空。
    /// </summary>
    public void BackToPool(ITriggerObj trigger)
    {
        if (trigger == null)
        {
            return;
        }

        var triggerObj = trigger as TriggerObj;
        if (triggerObj == null)
        {
            //不是 TriggerData 生成的触发器(比如预制体上自带的)，或已被销毁(换场景)：不归对象池管
            return;
        }

        // A trigger made by another asset goes to that asset's pool, so pools never mix. A trigger
        // with no Data stays here.
        if (triggerObj.Data != null && triggerObj.Data != this)
        {
            triggerObj.Data.BackToPool(triggerObj);
            return;
        }

        // Guards against pushing the same object twice, which would let two callers receive one
        // trigger.
        if (triggerObj.InPool)
        {
            return;
        }

        triggerObj.InPool = true;
        triggerObj.ClearCallBacks();
        triggerObj.gameObject.SetActive(false);
        Pool.Push(triggerObj);
    }

    public override void OnQuitGame()
    {
        base.OnQuitGame();
        if (_pool == null)
        {
            return;
        }

        // Only pooled triggers are destroyed; triggers still in use are left alone.
        while (_pool.Count > 0)
        {
            var trigger = _pool.Pop();
            if (trigger != null)
            {
                Destroy(trigger.gameObject);
            }
        }
    }

    private Stack<TriggerObj> Pool => _pool ??= new Stack<TriggerObj>();

    private TriggerObj TakeFromPool()
    {
        while (Pool.Count > 0)
        {
            var trigger = Pool.Pop();
            //换场景时池里的物体可能已被销毁
            if (trigger != null)
            {
                return trigger;
            }
        }

        return null;
    }

    private LayerMask GetAimLayerMask(LayerMask? aimLayerMask, CampType? camp)
    {
        // An explicit mask wins even when it is empty.
        if (aimLayerMask != null)
        {
            return aimLayerMask.Value;
        }

        var combatManager = ManagerBase<CombatManager>.Instance;
        if (camp != null && combatManager != null)
        {
            // A set AimCampTag narrows the layers to that tag, while None passes null.
            return combatManager.GetCanAttackLayer(camp.Value, AimCampTag == CampTag.None ? (CampTag?)null : AimCampTag);
        }

        // This is also used when a camp is given but no CombatManager instance exists.
        return AimLayerMask;
    }
}

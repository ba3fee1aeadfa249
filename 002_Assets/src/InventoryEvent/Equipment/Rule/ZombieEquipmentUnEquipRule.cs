/*
 * Zombie equipment rule. Equipped items with IDieAble are hooked so their death removes and pools
 * them, and unequipping unhooks them. When the zombie dies, every item in both slot sets is
 * removed from the bag and unequipped. Damaged items are pooled, and items at full health or
 * without IHealth go through RandomDrop before pooling.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;



///僵尸武器掉落规则
public class ZombieEquipmentUnEquipRule : UnitEquipmentUnEquipRule
{
    IWeaponSlots iWeaponSlots;
    IArmorSlots iArmorSlots;
    IDieAble _dieAble;

    public override void Init()
    {
        base.Init();
        iWeaponSlots = gameObject.GetInterface<IWeaponSlots>();
        iArmorSlots = gameObject.GetInterface<IArmorSlots>();
        _dieAble = gameObject.GetInterface<IDieAble>();
    }


    public override void Show()
    {
        _dieAble.OnDie += DropThing;
        iWeaponSlots.OnOrderEquip += OnOrderEquip;
        iArmorSlots.OnOrderEquip += OnOrderEquip;
        // Unlike the player rule, unequipping unhooks EquipDie, so an item's later death no longer
        // affects this unit.
        iWeaponSlots.OnOrderUnEquip += OnOrderUnEquip;
        iArmorSlots.OnOrderUnEquip += OnOrderUnEquip;

    }

    private void OnOrderUnEquip(GameObject equip)
    {
        if (equip.TryGetInterface<IDieAble>(out var target))
        {
            target.OnDie -= EquipDie;
        }
    }

    private void OnOrderEquip(GameObject equip)
    {
        Debug_M.Log(gameObject.name + "装备了:" + equip.name);
        if (equip.TryGetInterface<IDieAble>(out var target))
        {
            Debug_M.Log(gameObject.name + "装备了 注册死亡:" + equip.name);
            target.OnDie += EquipDie;
        }
    }

    void EquipDie(DamageInfo damageInfo)
    {
        damageInfo.vicitim.ToolEquipment().RemoveFromBag().UnEquip().BackToPool(2);
        Debug_M.Log("装备死亡");
    }

    void DropThing(DamageInfo damageInfo)
    {
        foreach (var i  in iWeaponSlots.GetAllItem().Concat(iArmorSlots.GetAllItem()))
        {
            // Removal and unequip happen before the health check, so every item leaves the slots
            // whichever branch runs.
            var equip = i.ToolEquipment().RemoveFromBag().UnEquip();
            if (i.TryGetInterface<IHealth>(out var health) && !health.IsFullHealth())
            {
                equip.BackToPool(2);
            }
            else
            {
                // Covers items at full health as well as items without IHealth.
                equip.RandomDrop(out var dropObj).BackToPool();
            }
        }


    }

    public override void Hide()
    {

    }


}

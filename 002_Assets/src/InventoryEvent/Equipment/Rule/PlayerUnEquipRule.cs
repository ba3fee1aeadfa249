/*
 * Player equipment rule. Init caches the weapon slots, armor slots and death interface, and Show
 * wires their events. When an item is equipped and has IDieAble, its own death removes it from the
 * bag, unequips it and pools it. When the player dies, only items with IHealth that are below full
 * health are removed and pooled; full-health items and items without IHealth stay equipped. Hide
 * does nothing, so subscriptions remain.
 */
using System.Linq;
using UnityEngine;

public class PlayerUnEquipRule : UnitEquipmentUnEquipRule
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
        // The victim here is the dead item itself, not the player.
        damageInfo.vicitim.ToolEquipment().RemoveFromBag().UnEquip().BackToPool(2);
    }

    void DropThing(DamageInfo damageInfo)
    {
        foreach (var i in iWeaponSlots.GetAllItem().Concat(iArmorSlots.GetAllItem()))
        {
            if (i.TryGetInterface<IHealth>(out var health))
            {
                if (!health.IsFullHealth())
                {
                    i.ToolEquipment().RemoveFromBag().UnEquip().BackToPool(2);
                }
            }
        }

    }


    public override void Hide()
    {

    }


}

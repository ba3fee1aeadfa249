/*
 * Abstract base for equipment item assets, which copies its shared equipment data onto a spawned
 * logic object and builds the per-instance ActiveEquipmentItemData with starting values.
 */
using UnityEngine;

namespace GARMERO.Item
{
    /// <summary>
    /// 装备类物品数据基类
    /// </summary>
    public abstract class ItemEquipment: ItemData
    {
        public UnitEquipMent_D EquipMentData;
        public override void OnLogicInit(GameObject willspawnLogic)
        {
            base.OnLogicInit(willspawnLogic);
            var unitEquipMent = willspawnLogic.GetComponent_C<UnitEquipMent>();
            if (unitEquipMent != null)
            {
                unitEquipMent._unitEquipMentD = EquipMentData;
            }
        }

        /// <summary>
        /// A new instance starts unequipped, on the default body point from EquipMentData and at
        /// full health, so MaxHealth 100 gives Health 100.
        /// </summary>
        public override ActiveItemData CreateActiveItemData(Vector3? pos = null)
        {
            var activeEquipmentItemData = (ActiveEquipmentItemData)(ActiveItemData.Create<ActiveEquipmentItemData>(this,pos));
            activeEquipmentItemData.IsEquiped=false;
            activeEquipmentItemData.BodyPointPart=EquipMentData.GetDefaultBodyPoint();
            activeEquipmentItemData.Health=EquipMentData.MaxHealth;
            return activeEquipmentItemData;
        }
    }
}

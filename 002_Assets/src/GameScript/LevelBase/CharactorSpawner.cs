/*
 * Extends LogicSpawner by setting up the object it has just created. The hook hands each
 * configured armor and weapon to the entity's IReceive<ActiveItemData> interface and adds each
 * buff. When drop items are set and the entity exposes IDieAble, it subscribes DropThing to the
 * death event. It also passes the spawner's x scale to IFaceAble.
 */
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using VContainer;

namespace GARMERO.Frame
{
    public class CharactorSpawner : LogicSpawner
    {
        /// <summary>
        /// 在死亡时掉落的物品
        /// </summary>
        public ItemData[] DieDropThing;
        public BuffData[] BuffDatas;
        public ItemArmor[] ItemArmors;
        public ItemWeapon[] ItemWeapons;


        protected override void OnSpawnEntity(GameObject entity)
        {
            if (entity == null)
            {
                return;
            }
            if (ItemArmors != null)
            {
                foreach (var item in ItemArmors)
                {
                    // The item data is created at the spawner's transform position, which can
                    // differ from the entity's ground-snapped spawn point.
                    entity.GetInterface<IReceive<ActiveItemData>>().Receive(item.CreateActiveItemData(transform.position));
                }

            }
            if (ItemWeapons != null)
            {
                foreach (var item in ItemWeapons)
                {
                    entity.GetInterface<IReceive<ActiveItemData>>().Receive(item.CreateActiveItemData(transform.position));
                }
            }
            if (BuffDatas != null)
            {
                foreach (var item in BuffDatas)
                {
                    entity.AddBuff(item);
                }
            }
            // The death handler is attached only when a drop list exists and the entity exposes
            // IDieAble.
            if (DieDropThing!= null&&entity.TryGetInterface<IDieAble>(out var dieAble))
            {
                dieAble.OnDie += DropThing;
            }
            if (entity.TryGetInterface<IFaceAble>(out var faceAble))
            {
                // For example, a spawner mirrored with localScale.x of -1 passes -1 to SetFace.
                faceAble.SetFace(transform.localScale.x);
            }
        }

        private void DropThing(DamageInfo damageInfo)
        {
            foreach (var item in DieDropThing)
            {
                // Each drop appears at the hit point. Drops that carry a Logic_BoomBase start
                // their explosion with the victim; the others are only placed.
                var boom = item.CreateGroundItem(damageInfo.hitpoint).GetComponent_C<Logic_BoomBase>();
                if (boom != null)
                {
                    boom.BeginBoom(damageInfo.vicitim);
                }
                Debug_M.Log($"DropThing:{item.name}");
            }
        }
    }
}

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


        protected override void OnSpawnEntity(GameObject spwaner)
        {
            if (spwaner == null)
            {
                return;
            }
            if (ItemArmors != null)
            {
                foreach (var item in ItemArmors)
                {
                    spwaner.GetInterface<IReceive<ActiveItemData>>().Receive(item.CreateActiveItemData(transform.position));
                }

            }
            if (ItemWeapons != null)
            {
                foreach (var item in ItemWeapons)
                {
                    spwaner.GetInterface<IReceive<ActiveItemData>>().Receive(item.CreateActiveItemData(transform.position));
                }
            }
            if (BuffDatas != null)
            {
                foreach (var item in BuffDatas)
                {
                    spwaner.AddBuff(item);
                }
            }
            if (DieDropThing!= null&&spwaner.TryGetInterface<IDieAble>(out var dieAble))
            {
                dieAble.OnDie += DropThing;
            }
            if (spwaner.TryGetInterface<IFaceAble>(out var faceAble))
            {
                faceAble.SetFace(transform.localScale.x);
            }
        }

        private void DropThing(DamageInfo damageInfo)
        {
            foreach (var item in DieDropThing)
            {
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

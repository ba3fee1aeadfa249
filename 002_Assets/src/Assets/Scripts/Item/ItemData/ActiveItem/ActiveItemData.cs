/*
 * Per-instance runtime record for an item, wrapping a reference to the shared ItemData asset and a
 * world position for an item lying on the ground. Create is the factory, and takes instances from
 * ReferencePool while the game runs.
 */
using System;
using GARMERO.Data;
using GARMERO.Pool;
using UnityEngine;
using IReference = GARMERO.Pool.IReference;

namespace GARMERO.Item
{
    [Serializable]
    public class ActiveItemData :  IReference
    {
        public int HashCode => GetHashCode();
        public Vector3  GroundItemPos;
        
        [SerializeReference]
        private SavedSerilizedScripatable<ItemData> savedItemData;
        /// <summary>
        /// Returns null when nothing was assigned, and each set wraps the asset in a new
        /// SavedSerilizedScripatable holder.
        /// </summary>
        public ItemData ItemData
        {
            get
            {
                if (savedItemData == null)
                {
                    return null;
                }
                return savedItemData.Get;
            }
            set => savedItemData = new SavedSerilizedScripatable<ItemData>(value);
        }

        public void Clear()
        {
            
        }

        /// <summary>
        /// Outside play mode the pool is bypassed and a plain ActiveItemData is built instead of T.
        /// GroundItemPos keeps its default Vector3.zero when no position is passed.
        /// </summary>
        public static ActiveItemData Create<T>(ItemData itemData,Vector3? groundItemPos = null) where T :ActiveItemData,IReference,new()
        {
            ActiveItemData createdItemData=null;
            if (Application.isPlaying)
            {
                createdItemData=ReferencePool.Acquire<T>();
            }
            else
            {
                createdItemData=new ActiveItemData();
            }
            createdItemData.ItemData = itemData;
            if (groundItemPos!=null)
            {
                createdItemData.GroundItemPos = groundItemPos.Value;
            }
            return createdItemData;
        }
    }
}

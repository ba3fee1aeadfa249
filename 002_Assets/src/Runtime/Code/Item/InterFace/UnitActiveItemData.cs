/*
 * Holds an item's runtime data; every read first writes the object's current world position into
 * GroundItemPos, so the data reports where the object lies.
 */
using BelmeLix.Data;
using UnityEngine;
using VContainer;

namespace BelmeLix.Item
{
    public class UnitActiveItemData : MonoBehaviour,IActiveItemData
    {
        private ActiveItemData _activeItemData;
        public ActiveItemData ActiveData 
        {
            get 
            {
                _activeItemData.GroundItemPos = transform.position;
                return _activeItemData;
            }
            set{_activeItemData = value;} 
        }
    }
}

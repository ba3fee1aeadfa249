/*
 * Equipment slots as a bag of GameObjects bound to Inventory data, adding lookup of the first
 * equipment or the one on a body point, and events for ordered equip and unequip.
 */
using System;
using GARMERO.Data;
using GARMERO.Item;
using UnityEngine;

public interface IEquipAbleSlots : IBag<GameObject, GameObject>, IBindData<Inventory>
{
    GameObject GetFirstEquipment();
    
    GameObject GetEquipmentByBodyPoint(BodyPointType bodyPointType);
    
    event Action<GameObject> OnOrderEquip;

    event Action<GameObject> OnOrderUnEquip;
}

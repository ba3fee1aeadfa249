/*
 * Wraps one equipment object together with the LogicManager that can recycle it, so slot queries
 * can return a value the caller either sends back to the pool or drops as a ground item. A default
 * instance holds a null object, and then BackToPool does nothing and DropToGround yields null.
 */
using BelmeLix;
using BelmeLix.Item;
using UnityEngine;

public struct EquipmentResult : IEquipmentResult, ILinkToPool, ILinkToGroundLogic {
    private GameObject equipment;
    private LogicManager _logicManager;

    public EquipmentResult(LogicManager logicManager, GameObject equipment) {
        this.equipment = equipment;
        _logicManager = logicManager;
    }

    public void BackToPool() {
        if (equipment == null) {
            return;
        }
        _logicManager.LogicToPool(equipment);
    }

    public IEquipmentResult Compare(GameObject item, out bool result) {
        result = equipment == item;
        return this;
    }

    public GameObject GetEquipment() => equipment;

    public ILinkToPool DropToGround(Vector3 pos, out GameObject dropthing) {
        if (equipment == null) {
            dropthing = null;
            return this;
        }
        // The ground item is built from the item data reached through the equipment's active data;
        // the equipment object itself is not pooled or destroyed here.
        var activeData = equipment.GetInterface<IActiveItemData>().ActiveData;
        dropthing = activeData.ItemData.CreateGroundItem(pos, activeData);
        Debug_M.Log("掉落物品:" + dropthing.gameObject.name);
        return this;
    }
}

/*
 * Lets a spawned object report its item record, and adds an equipment item whose OnInit copies
 * EquipMentData onto the UnitEquipMent component of each object it spawns.
 */
using UnityEngine;
using VContainer;

public static class ActiveItemDataExtension {
    public static ActiveItemData GetActiveItemData(this GameObject gameObject) => gameObject.GetInterface<IActiveItemData>().ActiveData;

}
public abstract class ItemEquipment : ItemData {
    public UnitEquipMent_D EquipMentData;
    protected override void OnInit(GameObject willspawnLogic) {
        base.OnInit(willspawnLogic);
        var unit = willspawnLogic.GetComponent_C<UnitEquipMent>();
        if (unit != null) {
            unit._unitEquipMentD = EquipMentData;
        }
    }
}

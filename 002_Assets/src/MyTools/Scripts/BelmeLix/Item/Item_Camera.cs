/*
 * Item data that, when a logic object is shown, runs the base step and then copies its camera data
 * and follow data onto that object's Logic_Camera and UnitCameraFollow_U components.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Item_Camera", menuName = "GARMEROFrame/Entity/Item_Camera", order = 1)]
public class Item_Camera : SingleItemData {
    public readonly LogicCameraData CameraData;
    public readonly UnitCameraFollow_D UnitCameraFollow_D;

    protected override void OnShow(GameObject willspawnLogic) {
        base.OnShow(willspawnLogic);
        willspawnLogic.GetComponent<Logic_Camera>().CameraData = CameraData;
        willspawnLogic.GetComponent<UnitCameraFollow_U>().followData = this.UnitCameraFollow_D;
    }
}

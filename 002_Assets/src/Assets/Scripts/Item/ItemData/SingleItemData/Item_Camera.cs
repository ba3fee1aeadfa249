/*
 * Camera item whose show hook copies its camera and follow settings onto the spawned object's
 * Logic_Camera and UnitCameraFollow_U components, so the prefab needs both.
 */
using UnityEngine;

namespace GARMERO.Item
{
    [CreateAssetMenu(fileName = "Item_Camera", menuName = "GARMEROFrame/Entity/Item_Camera", order = 1)]
    public class Item_Camera :  SingleItemData
    {
        public LogicCameraData CameraData;
        public UnitCameraFollow_D UnitCameraFollow_D;
        public override void OnLogicShow(GameObject willspawnLogic)
        {
            base.OnLogicShow(willspawnLogic);
            willspawnLogic.GetComponent<Logic_Camera>().CameraData = CameraData;
            willspawnLogic.GetComponent<UnitCameraFollow_U>().followData = UnitCameraFollow_D;
        }
    }
}

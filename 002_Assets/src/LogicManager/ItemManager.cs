/*
 * Scene-scoped item manager. Entering a scene renews the Item cancellation source and quitting
 * cancels it. ChangeToGroundItem swaps an item object for a ground item built from that object's
 * own item data.
 */
using GARMERO.Item;
using UnityEngine;
using VContainer;
namespace GARMERO.Item
{
    [CreateAssetMenu(fileName = "ItemManager", menuName = "GARMEROFrame/Manager/ItemManager", order = 1)]
    public class ItemManager : ManagerBase<ItemManager>
    {
        [Inject]
        private LogicManager _logicManager;
        public override void OnEnterScene()
        {
            base.OnEnterScene();
            // This cancels work left from the previous scene; ResetCancle then disposes the new
            // source and installs another one.
            GlobalCancel.ResetTocken(GlobalCancel.TockenType.Item);
            GlobalCancel.ResetCancle(GlobalCancel.TockenType.Item);
        }

        /// <summary>
        /// 换成掉地上的
        /// </summary>
        /// <param name="beforeGo"></param>
        public GameObject ChangeToGroundItem (GameObject beforeGo)
        {
            if(beforeGo == null)
                return null;
            // Objects without IActiveItemData are left untouched and give null.
            if (!beforeGo.TryGetInterface<IActiveItemData>(out IActiveItemData activeData))
            {
                return null;
            }
            var go =activeData.ActiveData.ItemData.CreateGroundItem(beforeGo.transform.position, activeData.ActiveData);
            // The old object is pooled only after the ground item exists, because creation reads
            // its position and data.
            _logicManager.BackToLogicPool(beforeGo);
            return go;
        }

        public override void OnQuitScene()
        {
            base.OnQuitScene();
            // Cancels the current Item source without replacing it, so Item tokens handed out
            // after this are already cancelled until the next OnEnterScene.
            GlobalCancel.CancelTocken(GlobalCancel.TockenType.Item);
            GlobalCancel.Cancel(GlobalCancel.TockenType.Item);

        }
    }
}

/*
 * Switches the held item between its UI and in-world forms as the pointer enters or leaves a UI
 * container, and tells HandItem which container the pointer is over. The item counts as UI when it
 * has a RectTransform.
 */
using UnityEngine;
using GARMERO;
using GARMERO.Data;
using UnityEngine.EventSystems;
namespace GARMERO.Item.DragSystem
{
    /// <summary>
    /// UI容器兑换
    /// 目前逻辑是如果有物品在UI上 那么鼠标滑过有覆盖UI的物体不会兑换物体 
    /// </summary>
    public class UI_ContainerExchange : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private GameObject _container;
        public bool IsChangeToGameThing;

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (HandItem.HaveItem(out var handitem))
            {
                // Without a RectTransform the item is a world object, so it is converted to UI on
                // enter.
                if (handitem.GameObject.GetComponent<RectTransform>() == null)
                {
                    HandItem.ExchangeToUI();
                }
            }

            HandItem.SetCurrentUIContainer(_container.GetComponent<IContainer<GameObject>>());
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // The item converts back only when IsChangeToGameThing is set; otherwise it stays UI
            // after the pointer leaves.
            if (IsChangeToGameThing && HandItem.HaveItem(out var handitem))
            {
                if (handitem.GameObject.GetComponent<RectTransform>() != null)
                {
                    HandItem.ExchangeToGameThing();
                }
            }
            // Cleared on every exit, whether or not an exchange happened.
            HandItem.SetCurrentUIContainer(null);
        }

    }
}

/*
 * Handles the pointer over a UI container. On entry, a held item without a RectTransform is
 * converted to its UI form, and _container becomes the hand's current container. On exit the
 * container is cleared; when IsChangeToGameThing is set, a held UI item is first converted back to
 * its game form.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BelmeLix.Item.DragSystem
{
    public class UI_ContainerExchange : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private GameObject _container;
        public bool IsChangeToGameThing;
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (HandItem.HaveItem(out var tmpItem))
            {
                // A RectTransform marks the UI form of an item, and its absence marks the game
                // form.
                if (tmpItem.GameObject.GetComponent<RectTransform>() == null)
                {
                    HandItem.ExchangeToUI();
                }
            }

            HandItem.SetCurrentUIContainer(_container.GetComponent<IContainer>());
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (IsChangeToGameThing)
                if (HandItem.HaveItem(out var tmpItem))
                {
                    if (tmpItem.GameObject.GetComponent<RectTransform>() != null)
                    {
                        HandItem.ExchangeToGameThing();
                    }
                }

            // Cleared on every exit, whether or not a conversion took place.
            HandItem.SetCurrentUIContainer(null);
        }
    }
}

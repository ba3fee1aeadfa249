/*
 * A draggable UI item that HandItem can hold through IClickAble. A pointer down puts it in the
 * hand; HandItem's loop then calls OnDrag, which moves it under the main UI form and follows the
 * mouse, and on release OnCancle asks HandItem to place it into the current UI container or back
 * into its own. While held its raycast target is off so pointer events reach what lies under it.
 * It can also turn itself into a ground item, returning to the pool, or spawn a UI copy from its
 * ActiveData.
 */
using UnityEngine;
using GARMERO.Data;
using GARMERO.Pool;
using GARMERO.GameProgress;
using VContainer;
using DG.Tweening;
using GARMERO.UI;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace GARMERO.Item.DragSystem
{
    /// <summary>
    /// UI的物体
    /// </summary>
    public class UI_Item : UI_Logic, IPointerDownHandler, IClickAble, IActiveItemData, IPointerEnterHandler, IPointerExitHandler, IUIText
    {
        private ActiveItemData _activeItemData;
        public ClickData ClickData { get; }
        /// <summary>
        /// Setting it also shows the item data's sprite, so content and value.ItemData must be set.
        /// </summary>
        public ActiveItemData ActiveData { get => _activeItemData; set { content.sprite = value.ItemData.ItemSprite; _activeItemData = value; } }
        public GameObject GameObject => gameObject;
        public virtual bool CanPick { get; set; } = true;

        private RectTransform _mainCanvasRectTransform;
        [SerializeField]
        private SoundData clickSound;
        [SerializeField]
        private Image content; //物体图片

        [SerializeField]
        private TMP_Text _text; //文本
        Image clickImage;
        RectTransform _rectTransform;
        private void Awake()
        {
            //储存数据
            _rectTransform = GetComponent<RectTransform>();
            clickImage = GetComponent<Image>();

            _container = null;
        }
        protected override void OnShow()
        {
            base.OnShow();
            // Each show makes the item pickable again.
            CanPick = true;
        }
        bool ispress = false; //是否被按下
        IContainer<GameObject> _container;
        [SerializeField]
        private ShowDescribeData showDescribeData;
        public void UpdateContainer(IContainer<GameObject> container)
        {
            _container = container;
        }

        public IContainer<GameObject> GetContainer()
        {
            return _container;
        }
        /// <summary>
        /// The first call only caches the main UI form and returns; reparenting starts on the next
        /// drag tick. worldPositionStays false keeps the local layout values under the new parent.
        /// </summary>
        private void SetDragParent()
        {
            if (_mainCanvasRectTransform == null)
            {
                _mainCanvasRectTransform = _inputManager._mainUIform;
                return;
            }
            if (_rectTransform.parent != _mainCanvasRectTransform.transform)
            {
                _rectTransform.SetParent(_mainCanvasRectTransform, false);
            }
            clickImage.raycastTarget = false;
        }
        [Inject]
        private InputManager _inputManager;
        /// <summary>
        /// The sound plays even when AddHandItem keeps an item already held.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (!CanPick)
                return;
            clickImage.raycastTarget = false;
            ispress = true;
            HandItem.AddHandItem(this);

            clickSound.PlaySound();
        }

        public virtual void OnGameWorldPress(Vector3 mouseworldpos)
        {
            if (!CanPick)
                return;
        }

        public void OnMoveEnter(Vector3 mouseworldpos)
        {
        }

        public void OnFocus(Vector3 mouseworldpos)
        {
        }

        public void OnMoveExit(Vector3 mouseworldpos)
        {
        }

        public virtual void OnClick()
        {
        }

        /// <summary>
        /// Placement happens before the raycast target is restored.
        /// </summary>
        public virtual void OnCancle(Vector3 mouseworldpos)
        {
            HandItem.PutHandItemToUIContainer(gameObject);
            clickImage.raycastTarget = true;
            ispress = false;
        }

        /// <summary>
        /// Reapplies the disabled raycast target every frame while pressed.
        /// </summary>
        void Update()
        {
            if (ispress)
            {
                clickImage.raycastTarget = false;
            }
        }
        public virtual void OnDrag(Vector3 mouseworldpos)
        {
            SetDragParent();
            _rectTransform.localPosition = ManagerBase<InputManager>.Instance.GetUIScreenPosByMouse(_mainCanvasRectTransform, false);
        }

        /// <summary>
        /// Leaves its container, which must be set, returns this object to the pool, then builds a
        /// ground item from ActiveData and returns its IClickAble for HandItem to hold.
        /// </summary>
        IClickAble IClickAble.ExchangeToGameThing()
        {
            HandItem.RemoveHandItemFromUIContainer(gameObject);
            OnExchanged();
            clickImage.raycastTarget = true;
            ispress = false;
            var clone = ActiveData.ItemData.CreateGroundItem(null, ActiveData);
            return clone.GetComponent<IClickAble>();
        }

        /// <summary>
        /// Creates a separate UI item; this object is neither pooled nor removed here.
        /// </summary>
        public IClickAble ExchangeToUI()
        {
            var clone = ActiveData.ItemData.CreateUIItem(ActiveData);
            return clone.GetComponent<IClickAble>();
        }

        public void OnExchanged()
        {
            ObjectPoolManager.Instance.BackToPool(gameObject);
        }

        public DescribeData? ShowDescribeData()
        {
            return showDescribeData.GetDescribeData(gameObject, ActiveData);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            HandItem.SetUIFocus(this);
        }

        /// <summary>
        /// Clears the UI focus without checking that it still points at this item.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            HandItem.SetUIFocus(null);
        }

        public void SetText(string text)
        {
            _text.text = text;
        }
    }
}

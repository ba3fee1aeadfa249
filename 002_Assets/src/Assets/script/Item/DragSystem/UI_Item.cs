/*
 * Lets an inventory item be pressed, dragged across the UI and dropped, handing itself to HandItem
 * when pressed and when released. OnPointerDown starts a hold. OnDrag moves it under the main UI
 * canvas and makes it follow the mouse. OnCancle puts it back into a UI container, while
 * ExchangeToGameThing returns this object to the pool and builds a ground item from the same
 * ActiveItemData.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using VContainer;
namespace BelmeLix.Item.DragSystem
{
    // Item 的UI組件 作爲基類
    public class UI_Item : UI_Logic,IPointerDownHandler, IClickAble,IActiveItemData,IPointerEnterHandler,IPointerExitHandler,UI.IUIText
    {
        private ActiveItemData _activeItemData;
        private RectTransform _mainCanvasRectTransform;
        [SerializeField]private SoundData clickSound;

        [SerializeField] private UnityEngine.UI.Image content;
        
        [SerializeField] private TMP_Text _text;

        private UnityEngine.UI.Image clickImage;
        
        private RectTransform _rectTransform;

        private IContainer _container;

        [SerializeField] private ShowDescribeData showDescribeData;
        [Inject] private InputManager _inputManager;

        public ActiveItemData ActiveData 
        {   get { return _activeItemData;} 
            // The sprite is set before the value is stored, so a null value throws on
            // value.ItemData before _activeItemData changes.
            set { 
                content.sprite = value.ItemData.ItemSprite;
                _activeItemData = value; 
            
            } 
        }
        public ClickData ClickData=> null;
        public GameObject GameObject => gameObject;

        private void Awake()
        {   
            _rectTransform=GetComponent<RectTransform>();
            clickImage=GetComponent<UnityEngine.UI.Image>();
            // The container stays null until UpdateContainer is called, so GetContainer returns
            // null before then.
            _container=null;
        }

        public void UpdateContainer(IContainer container)
        {
            _container=container;
        }

        public IContainer GetContainer()
        {
            return _container;
        }

        private void SetDragParent()
        {
           if(_mainCanvasRectTransform==null)
           {   
               // The first call only caches the canvas from InputManager and returns, so
               // reparenting and disabling the raycast begin on the next call.
               _mainCanvasRectTransform=_inputManager._mainUIform;
               return;
           }
           if(_rectTransform.parent!=_mainCanvasRectTransform.transform)
            {
               // Passing false keeps the local values; OnDrag overwrites localPosition right
               // after.
               _rectTransform.SetParent(_mainCanvasRectTransform,false);
            }
            clickImage.raycastTarget=false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {   
            // Turning off raycasts on its own Image lets pointer events reach what lies beneath
            // while the item is held.
            clickImage.raycastTarget=false;
            ispress=true;
            HandItem.AddHandItem(this);       
            clickSound.PlaySound();
        }

        private bool ispress;

        #region IClickAble
        public void OnPress(Vector3 mouseworldpos)
        {
            
        }

        public void OnClick()
        {
            
        }

        public void OnCancle(Vector3 mouseworldpos)
        {
            HandItem.PutHandItemToUIContainer(gameObject);  
            clickImage.raycastTarget=true;
            ispress=false;
        }

        #endregion

        private void Update()
        {
            if(ispress)
            {
                // This runs every frame while pressed, so anything that re-enables the raycast
                // during the hold is overridden.
                clickImage.raycastTarget=false;
            }
        }

        public void OnDrag(Vector3 mouseworldpos)
        {
            SetDragParent();
            // SetDragParent runs first, so the canvas is already cached when it is passed here.
            _rectTransform.localPosition = InputManager.Instance.GetUIScreenPosByMouse(_mainCanvasRectTransform);
        }


        
        IClickAble IClickAble.ExchangeToGameThing()
        {
            // The item leaves the UI container and goes back to the pool, and then a ground item
            // is built from the same ActiveData and its IClickAble is returned.
            HandItem.RemoveHandItemFromUIContainer(gameObject);
            OnExchanged();
            clickImage.raycastTarget=true;
            ispress=false;
            return ActiveData.ItemData.CreateGroundItem(null,ActiveData).GetComponent<IClickAble>();
        }

        public IClickAble ExchangeToUI()
        {
            // Builds a fresh UI item from the same data instead of reusing this object.
            return ActiveData.ItemData.CreateUIItem(ActiveData).GetComponent<IClickAble>();
        }

        public void OnExchanged()
        {
            
            ObjectPoolManager.Instance.BackToPool(gameObject);
        }

      

        public DescribeData? ShowDescribeData()
        {
            return showDescribeData.GetDescribeData(gameObject,ActiveData);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
           HandItem.SetUIFocose(this);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Exit always clears focus to null, even if another item took focus in the meantime.
            HandItem.SetUIFocose(null);
        }

        public void SetText(string text)
        {
           _text.text=text;
        }
    }
}

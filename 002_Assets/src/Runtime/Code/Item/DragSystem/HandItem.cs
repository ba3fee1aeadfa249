/*
 * Tracks the one item held by the pointer and routes input to it. A press ray-casts the nearest
 * object under the mouse and takes its IClickAble. Update then sends the mouse position to that
 * item every frame as a drag. A cancel first fires a click if the pointer moved less than
 * judgeClickDistance, then releases the item. A static _instance, set in OnShow and cleared in
 * OnHide, lets the static helpers swap the held item between game and UI forms and move it between
 * containers, so they only work while an instance is shown. Each frame Update also picks a focused
 * item and shows or closes the description panel.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace BelmeLix.Item.DragSystem
{
    public class HandItem : Logic
    {
        public RayData ClickRay;
        /// <summary>
        /// Largest world distance between press and release that still counts as a click; with 0.2,
        /// a release 0.15 away clicks and one 0.25 away does not.
        /// </summary>
        public float judgeClickDistance = 0.2f;
        public GameObject DescribShowPrefab;
        /// <summary>
        /// Offset sent with every ShowData call to the description panel.
        /// </summary>
        public Vector2 DescribeShowOffset = new Vector2(300,100);

        /// <summary>
        /// Container under the pointer, set through SetCurrentUIContainer; while non-null, world
        /// presses and clicks are ignored and world hover focus is cleared.
        /// </summary>
        IContainer _currentuiContainer = null;

        /// <summary>
        /// World position of the last accepted press, compared against the release position in
        /// OnClick.
        /// </summary>
        private Vector3 pressPos = Vector3.zero;

        [Inject] private LogicManager _logicManager;
        /// <summary>
        /// The held item: set on press, by AddHandItem or by the exchange helpers, and cleared on
        /// cancel or when its object goes inactive.
        /// </summary>
        private IClickAble _handClickAble;
        private static HandItem _instance;

        /// <summary>
        /// World object under the mouse, refreshed by OnMouseFocse.
        /// </summary>
        private IClickAble focosItem;
        /// <summary>
        /// UI item reported through SetUIFocose, used only when no world item is focused.
        /// </summary>
        private IClickAble focosUIItem;
        private UI_DescribeShow _uiDescribeShow;

        protected override void OnShow()
        {
            base.OnShow();
            _instance = this;
            // OnHide removes these same handlers, so show and hide must pair or the handlers run
            // twice.
            GameEntry.InputManager.PlayerInput.onItemClickStart += OnPress;
            GameEntry.InputManager.PlayerInput.onItemClickCancle += OnCancle;
            if (DescribShowPrefab != null)
            {
                // Without a prefab the panel stays null and the ?. calls in ShowDescrib do
                // nothing.
                _uiDescribeShow = _logicManager.ShowUILogic(null, DescribShowPrefab).GetComponent<UI_DescribeShow>();
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameEntry.InputManager.PlayerInput.onItemClickStart -= OnPress;
            GameEntry.InputManager.PlayerInput.onItemClickCancle -= OnCancle;
            _instance = null;
        }

        void OnPress()
        {
            // Presses over a UI container are left to that container.
            if (_instance._currentuiContainer != null)
            {
                return;
            }

            if (ClickRay.Shoot3DGetNear(GameEntry.InputManager.GetWorldPosByMouse(), out var hitData))
            {
                // Any hit replaces the hand, so a hit object without IClickAble leaves the hand
                // empty.
                _handClickAble = hitData.HitObj.GetComponent<IClickAble>();
                if (_handClickAble != null)
                {
                    var ponnitPos = GameEntry.InputManager.GetWorldPosByMouse();
                    _handClickAble.OnPress(ponnitPos);
                    // Stored for the click-distance check on release.
                    pressPos = ponnitPos;
                }
            }
        }

        void OnClick()
        {
            if (_instance._currentuiContainer != null)
            {
                return;
            }

            // Example: press at (0,0,0) and release at (0.1,0,0) gives distance 0.1, below 0.2, so
            // OnClick fires.
            if (_handClickAble != null && (Vector3.Distance(pressPos, GameEntry.InputManager.GetWorldPosByMouse()) < judgeClickDistance))
            {
                Debug_M.Log("OnClick");
                _handClickAble?.OnClick();
            }
        }

        void OnDrag()
        {
            if (_handClickAble == null)
            {
                return;
            }

            // A deactivated held object drops the hand instead of receiving drags.
            if (_handClickAble.GameObject.activeSelf == false)
            {
                 _handClickAble = null;
                return;
            }

            _handClickAble.OnDrag(GameEntry.InputManager.GetWorldPosByMouse());
        }

        void OnCancle()
        {
            // The click check must run before the hand is cleared, because OnClick reads
            // _handClickAble.
            OnClick();
            _handClickAble?.OnCancle(GameEntry.InputManager.GetWorldPosByMouse());
            _handClickAble = null;

            // Pushes pending transform changes into physics so the next ray cast sees the
            // positions the item just set.
            Physics.SyncTransforms();
        }

        public static bool HaveItem(out IClickAble clickAble)
        {
            clickAble = _instance._handClickAble;
            return _instance._handClickAble != null;
        }

        public static IClickAble GetHandItem()
        {
            return _instance._handClickAble;
        }

        //交换物品
        public static IClickAble Exchange(IClickAble clickAble)
        {
            // With an empty hand nothing changes; otherwise the old item is notified before the
            // new one replaces it.
            if (_instance._handClickAble == null)
            {
                return null;
            }
            _instance._handClickAble.OnExchanged();

            _instance._handClickAble = clickAble;
            return _instance._handClickAble;
        }

        /// <summary>
        /// 将所持物品变回游戏物体,对游戏物体位置进行短暂调整
        /// </summary>
        public static IClickAble ExchangeToGameThing()
        {
            if (_instance._handClickAble == null)
                return null;

            // The held item builds its own replacement, and the replacement becomes the hand.
            IClickAble changedClickAble = _instance._handClickAble.ExchangeToGameThing();

            _instance._handClickAble = changedClickAble;

            return _instance._handClickAble;
        }

        /// <summary>
        /// 将所持物品变回UI物体
        /// </summary>
        public static IClickAble ExchangeToUI()
        {
            if (_instance._handClickAble == null)
                return null;

            _instance._handClickAble = _instance._handClickAble.ExchangeToUI();

            return _instance._handClickAble;
        }

        public static void SetCurrentUIContainer(IContainer uicontainer)
        {
            _instance._currentuiContainer = uicontainer;
        }

        /// <summary>
        /// 将本手上的物品放入当前Conatiner，如果Container中已经包含该物品，或者无法添加就放回原处，不销毁，并且返回原Container
        /// </summary>
        public static void PutHandItemToUIContainer(GameObject item)
        {
            // The item's current container is read first so the item can be put back; that
            // container must be a MonoBehaviour for its name to be logged.
            IContainer oldContainer = item.GetComponent<IClickAble>().GetContainer();
            GameObject oldContainerGameObject = (oldContainer as MonoBehaviour).gameObject;
            if (_instance._currentuiContainer != null)
            {
                Debug_M.Log("移除物品1:" + item.gameObject.name);
                // The item moves only if the target does not already contain it and AddItem
                // succeeds; every other path re-adds it to the old container.
                if (!_instance._currentuiContainer.JudgeContainItem(item))
                {
                    oldContainer.RemovedItem(item);
                    if(_instance._currentuiContainer.AddItem(item))
                        return;
                }
            }
            
            oldContainer.AddItem(item);
            Debug_M.Log("无法放入，所以放回之前的 :" + oldContainerGameObject.name);
        }

        /// <summary>
        /// 将本手上的物品移除当前Container
        /// </summary>
        public static void RemoveHandItemFromUIContainer(GameObject item)
        {
            var clickAble = item.GetComponent<IClickAble>();
            clickAble.GetContainer().RemovedItem(item);
            // Clears the item's container link after removal so it no longer points at the old
            // container.
            clickAble.UpdateContainer(null);
        }

        public static void AddHandItem(IClickAble clickAble)
        {
            // An existing held item is kept; the new one is ignored.
            if(_instance._handClickAble == null)
            {
                _instance._handClickAble = clickAble;
            }
        }

        public static void SetUIFocose(IClickAble focos)
        {
            _instance.focosUIItem = focos;
        }

        void OnMouseFocse()
        {
            var pos = GameEntry.InputManager.GetWorldPosByMouse();

            if(_instance._currentuiContainer == null)
            {
                if (ClickRay.Shoot3DGetNear(pos, out var tmphit)) 
                {
                    // IClickAble is re-read only when the hit object changes, so hovering the same
                    // object keeps its focus.
                    if (focosItem == null || focosItem != null && focosItem.GameObject != tmphit.HitObj)
                    {
                        focosItem = tmphit.HitObj.GetComponent<IClickAble>();
                        return;
                    }
                    return;
                }
            }
            // Reached when a UI container is active or the ray hits nothing.
            focosItem = null;
        }

        void ShowDescrib()
        {
            bool havefocse = false;

            if(focosItem == null && focosUIItem != null)
            {
                focosItem = focosUIItem;
            }

            if (focosItem != null)
            {
                var describData = focosItem.ShowDescribeData();
                if (describData != null)
                {
                    havefocse = true;
                    _uiDescribeShow?.ShowData(describData.Value, DescribeShowOffset);
                }
            }

            // Checked after the focus item, so when both have data the held item's description
            // replaces the focused one.
            if(_handClickAble != null)
            {
                var describData = _handClickAble.ShowDescribeData();
                if(describData != null)
                {
                    _uiDescribeShow?.ShowData(describData.Value, DescribeShowOffset);
                    havefocse = true;
                }
            }

            // The panel closes only when neither source gave data.
            if (!havefocse)
            {
                _uiDescribeShow?.Close();
            }
        }
        private void Update()
        {
            // Order matters: the drag runs first, and ShowDescrib reads the focus that
            // OnMouseFocse set this frame.
            OnDrag();
            OnMouseFocse();
            ShowDescrib();
        }
    }
}

/*
 * Routes mouse input to IClickAble objects: it picks up what the pointer presses, drags it each
 * frame, tracks hover focus, and shows a description while pressing. OnShow publishes the instance
 * as the static Current, subscribes to press and release input, and starts a loop that runs drag,
 * focus and description in that order until OnHide cancels it. A press raycasts for an object and
 * holds it; a release may count as a click, then drops it. The static helpers all act on Current,
 * swapping the held item between world and UI forms and moving it into the UI container registered
 * by SetCurrentUIContainer.
 */
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.Data;
using GARMERO.Utility;
using System;
using System.Threading;
using UnityEngine;
using VContainer;

namespace GARMERO.Item.DragSystem
{
    public class HandItem : Logic
    {
        /// <summary>
        /// Set in OnShow and cleared in OnHide; every static member dereferences it, so they
        /// require a shown instance.
        /// </summary>
        public static HandItem Current;

        /// <summary>
        /// Raycast settings for both pressing and hover; hover always uses the 3D query.
        /// </summary>
        public RayData ClickRay;

        #region 手上的数据
        /// <summary>
        /// Held object: set by a world press or AddHandItem, replaced by the exchange helpers, and
        /// cleared on release or when its GameObject becomes inactive.
        /// </summary>
        protected IClickAble _handClickAble;
        #endregion

        #region 配置数据
        public bool Is3DWorld = true;
        /// <summary>
        /// World-space distance between press and release below which a release counts as a click.
        /// </summary>
        public float judgeClickDistance = 0.2f;
        #endregion

        #region UI
        public GameObject DescribShowPrefab; //描述显示UI预制体
        private UI_DescribeShow _uiDescribeShow; //描述显示UI
        public Vector2 DescribeShowOffset = new Vector2(300, 100);
        #endregion

        #region 逻辑数据
        /// <summary>
        /// While non-null, world presses, clicks and hover raycasts are skipped, and
        /// PutHandItemToUIContainer targets this container.
        /// </summary>
        private IContainer<GameObject> _currentuiContainer;
        #endregion

        [Inject]
        private LogicManager _logicManager;
        [Inject]
        private UpdateManager _updateManager;

        public IContainer<GameObject> CurrentContainer
        {
            get
            {
                return _currentuiContainer;
            }
        }
        /// <summary>
        /// Created in OnShow and dropped in OnHide; press and hover use it, so it is null while
        /// hidden.
        /// </summary>
        UtilityPoint _utilityPoint;
        /// <summary>
        /// Cancelled in OnHide to end the Tick loop; each show makes a new source.
        /// </summary>
        CancellationTokenSource _tickCancel;
        #region 获取xx相关

        protected override void OnShow()
        {
            base.OnShow();
            _utilityPoint = new UtilityPoint();
            Current = this;
            //监听事件
            GameEntry.InputManager.PlayerInput.onClickStart += OnGameWorldPress;
            GameEntry.InputManager.PlayerInput.onClickCancle += OnCancle;

            if (DescribShowPrefab != null)
            {
                _uiDescribeShow = _logicManager.ShowUILogic(null, DescribShowPrefab).GetComponent<UI_DescribeShow>();
            }
            JudgeCancle = false;
            _tickCancel = new CancellationTokenSource();
            // Fire-and-forget; it stops on hide or when the scene token cancels the delay.
            Tick(_tickCancel.Token).Forget();
            _isPress = false;
        }
        protected override void OnHide()
        {
            base.OnHide();
            _utilityPoint = null;
            //监听事件
            GameEntry.InputManager.PlayerInput.onClickStart -= OnGameWorldPress;
            GameEntry.InputManager.PlayerInput.onClickCancle -= OnCancle;
            Current = null;
            JudgeCancle = true;
            _isPress = true;
            _tickCancel.Cancel();
        }
        /// <summary>
        /// Runs OnDrag, then OnMouseFocus, then ShowDescrib, which reads the focus updated just
        /// before it. The one-tick delay on the Update player loop ignores time scale, so this runs
        /// about once per frame even when time scale is zero.
        /// </summary>
        private async UniTask Tick(CancellationToken hideToken)
        {
            while (!hideToken.IsCancellationRequested)
            {
                OnDrag();
                OnMouseFocus();
                ShowDescrib();
                await UniTask.Delay(TimeSpan.FromTicks(1), true, PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
            }
        }
        Vector3 pressPos = Vector3.zero;
        protected virtual void OnGameWorldPress()
        {
            // Set before the UI checks, so a press over UI still enables the description display.
            _isPress = true;
            if (_utilityPoint.IsPointerOverGameObject())
            { return; }
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            return;
            //特殊情况：若已经拿起携带物，并且点击到了提交机器，那么不检测点击到的物体的IClick  243/5 当机器没通电点击上去机器会犯病
            if (HandItem.Current._currentuiContainer != null) return;
            bool isShoot = false;
            RayHitData rayHitData;
            if (Is3DWorld)
            {
                // Nearest hit under the mouse's world position, 3D or 2D per Is3DWorld.
                isShoot = ClickRay.Shoot3DGetNear(GameEntry.InputManager.GetWorldPosByMouse(), out rayHitData);
            }
            else
            {
                isShoot = ClickRay.Shoot2DGetNear(GameEntry.InputManager.GetWorldPosByMouse(), out rayHitData);
            }

            if (isShoot)
            {
                // The hit's IClickAble is stored even when it is null or cannot be picked; only
                // the press callback and pressPos depend on CanPick.
                _handClickAble = rayHitData.HitObj.GetComponent<IClickAble>();

                if (_handClickAble != null && _handClickAble.CanPick)
                {
                    var mouseworldpos = GameEntry.InputManager.GetWorldPosByMouse();
                    _handClickAble.OnGameWorldPress(mouseworldpos);
                    pressPos = mouseworldpos;
                }
            }
        }
        /// <summary>
        /// 主要是给UI传递
        /// </summary>
        protected virtual void OnClick()
        {
            //特殊情况：若已经拿起携带物，并且点击到了提交机器，那么不检测点击到的物体的IClick  243/5 当机器没通电点击上去机器会犯病
            if (HandItem.Current._currentuiContainer != null) return;

            // With judgeClickDistance 0.2: press at (1,0,0) and release at (1.1,0,0) are 0.1 apart
            // and click; release at (1.3,0,0) is 0.3 and does not. Items held through AddHandItem
            // are compared with the last recorded world press.
            if (_handClickAble != null && Vector3.Distance(pressPos, GameEntry.InputManager.GetWorldPosByMouse()) < judgeClickDistance)
            {
                Debug_M.Log("OnClick");
                _handClickAble?.OnClick();
            }
        }

        protected virtual void OnDrag()
        {
            if (_handClickAble == null)
            {
                return;
            }
            // An inactive held object empties the hand instead of being dragged.
            if (_handClickAble.GameObject.activeSelf == false)
            {
                _handClickAble = null; //有可能场景切换了手下物体为空
                return;
            }
            _handClickAble.OnDrag(GameEntry.InputManager.GetWorldPosByMouse());
        }

        bool JudgeCancle = false; //如果JudgeCancle，Canlce事件鼠标位置会出错
        bool _isPress = false;
        /// <summary>
        /// OnClick runs first because it needs the held item, which is cleared afterwards.
        /// Physics.SyncTransforms pushes transform changes made while dragging to the physics
        /// engine before later queries.
        /// </summary>
        protected virtual void OnCancle()
        {
            _isPress = false;

            OnClick();

            _handClickAble?.OnCancle(GameEntry.InputManager.GetWorldPosByMouse());
            _handClickAble = null;
            Physics.SyncTransforms();
        }

        public static bool HaveItem(out IClickAble clickAble)
        {
            clickAble = Current._handClickAble;
            return Current._handClickAble != null;
        }

        public static IClickAble GetHandItem()
        {
            return Current._handClickAble;
        }

        /// <summary>
        /// With an empty hand nothing changes and null is returned; otherwise the old item gets
        /// OnExchanged before the given one, possibly null, becomes the held item.
        /// </summary>
        public static IClickAble Exchange(IClickAble clickAble)
        {
            if (Current._handClickAble == null)
            {
                return null;
            }
            Current._handClickAble.OnExchanged();
            Current._handClickAble = clickAble;
            return Current._handClickAble;
        }

        public static IClickAble ExchangeToGameThing()
        {
            if (Current._handClickAble == null)
            {
                return null;
            }
            // For a UI_Item this returns a newly created ground item.
            var changeItem = Current._handClickAble.ExchangeToGameThing();
            Current._handClickAble = changeItem;
            return Current._handClickAble;
        }

        /// <summary>
        /// 把手上的物体替换为UI显示
        /// </summary>
        public static IClickAble ExchangeToUI()
        {
            if (Current._handClickAble == null)
            {
                return null;
            }
            Current._handClickAble = Current._handClickAble.ExchangeToUI();
            return Current._handClickAble;
        }
        /// <summary>
        /// 设置当前容器UI 正在交互的容器
        /// </summary>
        /// <param name="uicontainer"></param>
        public static void SetCurrentUIContainer(IContainer<GameObject> uicontainer)
        {
            // Passing null lets world presses, clicks and hover work again.
            Current._currentuiContainer = uicontainer;
        }
        public static void PutHandItemToUIContainer(GameObject item)
        {
            // Moves the item from the container it reports into the current UI container. With no
            // target, a target that already contains it, or a failed AddItem, it is added back to
            // its reported container, or nowhere if that is null.
            var mycontainer = item.GetComponent<IClickAble>().GetContainer();
            Debug_M.Log($"手下没有容器，放入失败:{Current._currentuiContainer != null}");
            if (Current._currentuiContainer != null)
            {
                Debug_M.Log("移除物品 正在:" + item.gameObject.name);
                if (!Current._currentuiContainer.Contains(item))
                {
                    Debug_M.Log("移除物品 成功:" + item.gameObject.name);
                    mycontainer?.RemovedItem(item);

                    if (Current._currentuiContainer.AddItem(item))
                    {
                        return;
                    }
                }
            }

            mycontainer?.AddItem(item);
            Debug_M.Log("无法放入，所以放回之前的 ");
        }

        public static void RemoveHandItemFromUIContainer(GameObject item)
        {
            // Unlike PutHandItemToUIContainer, the item's container is not null-checked, so the
            // item must belong to one.
            var clickAble = item.GetComponent<IClickAble>();

            //归还到我以前的容器里
            clickAble.GetContainer().RemovedItem(item);
            clickAble.UpdateContainer(null);
        }
        #endregion
        #region 设置相关

        /// <summary>
        /// Only fills an empty hand, so the first caller keeps it until release or exchange.
        /// </summary>
        public static void AddHandItem(IClickAble clickAble)
        {
            if (Current._handClickAble == null)
            {
                Current._handClickAble = clickAble;
            }
        }


        #endregion

        #region 焦点判断

        /// <summary>
        /// Given the UI item on pointer enter and null on pointer exit.
        /// </summary>
        public static void SetUIFocus(IClickAble focos)
        {
            Current.focosUIItem = focos;
        }
        /// <summary>
        /// World object under the pointer: it gets OnMoveEnter once, OnFocus on later ticks and
        /// OnMoveExit when replaced or cleared.
        /// </summary>
        IClickAble focusItem;
        IClickAble focosUIItem;
        protected virtual void OnMouseFocus()
        {
            if (GameEntry.InputManager == null)
            {
                return;
            }
            //鼠标悬浮提示
            Vector3 mouseworldpos = GameEntry.InputManager.GetWorldPosByMouse();

            // Over UI, world focus is cleared and UI focus kept; otherwise UI focus gets
            // OnMoveExit and is dropped.
            if (_utilityPoint.IsPointerOverGameObject() || UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())//如果是UI覆盖显示
            {
                ClearFocusItem(mouseworldpos);
                return;
            }
            else
            {
                ClearFocusItemUI(mouseworldpos);
            }
            if (Current._currentuiContainer == null)
            {
                // Always the 3D query, regardless of Is3DWorld; with a UI container set no raycast
                // runs and world focus is cleared.
                bool isShoot = ClickRay.Shoot3DGetNear(mouseworldpos, out RayHitData rayHitData);
                if (isShoot)
                {
                    //使用 TryGetInterface 扩展方法尝试从游戏对象 rayHitData.HitObj 上获取名为 IClickAble 的接口
                    if (rayHitData.HitObj.TryGetInterface<IClickAble>(out var clickAble))
                    {
                        HandleFocusItem(clickAble, rayHitData.HitObj, mouseworldpos);
                        return;
                    }
                }
            }

            ClearFocusItem(mouseworldpos);
        }
        private void HandleFocusItem(IClickAble clickAble, GameObject hitObj, Vector3 pos)
        {
            // Focus changes are detected by GameObject, so another component on the same object
            // keeps the current focus.
            if (focusItem == null || focusItem.GameObject != hitObj)
            {
                ClearFocusItem(pos);
                focusItem = clickAble;
                focusItem.OnMoveEnter(pos);
            }
            else
            {
                focusItem.OnFocus(pos);
            }
        }
        private void ClearFocusItem(Vector3 pos)
        {
            if (focusItem != null)
            {
                focusItem.OnMoveExit(pos);
                focusItem = null;
            }
        }
        private void ClearFocusItemUI(Vector3 pos)
        {
            if (focosUIItem != null)
            {
                focosUIItem.OnMoveExit(pos);
                focosUIItem = null;
            }
        }
        /// <summary>
        /// Shows text only between a press and its release. The focused item is shown first, then
        /// the held item, so with both present ShowData runs twice in one tick; if neither has data
        /// the UI closes.
        /// </summary>
        protected virtual void ShowDescrib()
        {
            if (!_isPress)
            {
                _uiDescribeShow?.Close();
                return;
            }
            bool isHaveShow = false;
            if (focusItem == null && focosUIItem != null)
            {
                // OnMouseFocus runs first on the next tick and clears focusItem while the pointer
                // is over UI, so this UI item then receives OnMoveExit.
                focusItem = focosUIItem;
            }

            if (focusItem != null)
            {
                var describeData = focusItem.ShowDescribeData();
                if (describeData.HasValue)
                {
                    isHaveShow = true;
                    _uiDescribeShow?.ShowData(describeData.Value, DescribeShowOffset);
                }
            }

            if (_handClickAble != null)
            {
                var describeData = _handClickAble.ShowDescribeData();
                if (describeData.HasValue)
                {
                    _uiDescribeShow?.ShowData(describeData.Value, DescribeShowOffset);
                    isHaveShow = true;
                }
            }

            if (!isHaveShow)
            {
                _uiDescribeShow?.Close();
            }

        }
        #endregion
    }
}

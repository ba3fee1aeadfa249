/*
 * Connects a world-space object to the click and drag system through IClickAble. Each pointer
 * callback, logging in some cases, raises its matching UnityEvent assigned in the inspector. The
 * component also remembers the container it currently sits in, reports its ClickData, and builds
 * its hover description through a ShowDescribeData asset.
 */
using GARMERO.Data;
using UnityEngine.Events;
using UnityEngine;

namespace GARMERO.Item.DragSystem
{
    public class UI_InWorld_ClickAble : MonoBehaviour, IClickAble
    {
        /// <summary>
        /// Optional; when it is unassigned, ShowDescribeData returns null.
        /// </summary>
        public ShowDescribeData NeedShowDescribeData;

        public ClickData NeedClickData;
        public ClickData ClickData => NeedClickData;
        public GameObject GameObject => gameObject;

        /// <summary>
        /// Private, so it changes only through UpdateContainer, and it stays null until that is
        /// called.
        /// </summary>
        IContainer<GameObject> _currentContainer;

        public void UpdateContainer(IContainer<GameObject> container)
        {
            _currentContainer = container;
        }

        public IContainer<GameObject> GetContainer()
        {
            return _currentContainer;
        }

        public UnityEvent OnPressEvent; //按下事件
        public UnityEvent OnClickEvent; //点击事件
        public UnityEvent OnDrageEvent; //拖放事件
        public UnityEvent OnCanlceEvent; //取消点击事件
        public UnityEvent OnMoveEnterEvent; //鼠标移动进入事件
        public UnityEvent OnFocusEvent; //鼠标悬停事件
        public UnityEvent OnMoveExitEvent; //鼠标移动离开事件
        /// <summary>
        /// Each pointer handler raises one UnityEvent; the ?. operator skips events left unassigned
        /// in the inspector.
        /// </summary>
        public void OnGameWorldPress(Vector3 mouseworldpos)
        {
            Debug_M.Log("点击了这物品:" + gameObject.name);
            OnPressEvent?.Invoke();
        }

        public void OnMoveEnter(Vector3 mouseworldpos)
        {
            OnMoveEnterEvent?.Invoke();
        }

        public void OnFocus(Vector3 mouseworldpos)
        {
            OnFocusEvent?.Invoke();
        }

        public void OnMoveExit(Vector3 mouseworldpos)
        {
            OnMoveExitEvent?.Invoke();
        }

        public void OnClick()
        {
            Debug_M.Log("Click了物体:" + gameObject.name);
            OnClickEvent?.Invoke();
        }

        public void OnCancle(Vector3 mouseworldpos)
        {
            Debug_M.Log("取消点击了这物品:" + gameObject.name);
            OnCanlceEvent?.Invoke();
        }

        public void OnDrag(Vector3 mouseworldpos)
        {
            Debug_M.Log("拖放了这物品:" + gameObject.name);
            OnDrageEvent?.Invoke();
        }

        public IClickAble ExchangeToGameThing()
        {
            return null;//兑换为游戏物体
        }

        public IClickAble ExchangeToUI()
        {
            return null; //兑换为UI物体
        }

        public void OnExchanged()
        {
        }

        /// <summary>
        /// Returns null when no describe asset is set. Otherwise it passes this object and the item
        /// data looked up from it, and GetDescribeData in turn returns null if that data is
        /// missing.
        /// </summary>
        public DescribeData? ShowDescribeData()
        {
            if (NeedShowDescribeData == null)
                return null;
            return NeedShowDescribeData.GetDescribeData(gameObject, gameObject.GetActiveItemData());
        }

        /// <summary>
        /// Defaults to true; any caller can change it.
        /// </summary>
        public bool CanPick { get; set; } = true;
    }
}

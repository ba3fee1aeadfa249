/*
 * Describes an object the pointer can press, hover, focus, drag, click and cancel, which can also
 * switch between game world and UI forms. The pointer callbacks take the mouse position in world
 * space. DescribeData holds the title, description and contents shown for such an object.
 */
using GARMERO.Data;
using UnityEngine;

namespace GARMERO.Item.DragSystem
{
    public struct DescribeData
    {
        public string Title;
        public string Describe;
        public string Contents;
    }
    
    
    
    public interface IClickAble
    {
        ClickData ClickData { get; }
    
        GameObject GameObject { get; }
    
        /// <summary>
        /// CanPick has a setter, so other code can turn picking on or off at runtime.
        /// </summary>
        bool CanPick { get; set; }

        void UpdateContainer(IContainer<GameObject> container);

        IContainer<GameObject> GetContainer();

        void OnGameWorldPress(Vector3 mouseworldpos);
    
        void OnMoveEnter(Vector3 mouseworldpos);
    
        void OnFocus(Vector3 mouseworldpos);
    
        void OnMoveExit(Vector3 mouseworldpos);

        void OnClick();

        void OnCancle(Vector3 mouseworldpos);
    
        void OnDrag(Vector3 mouseworldpos);

        IClickAble ExchangeToGameThing();

        IClickAble ExchangeToUI();

        void OnExchanged();

        /// <summary>
        /// The result is nullable, so callers must handle the case with no description.
        /// </summary>
        DescribeData? ShowDescribeData();
    }
}

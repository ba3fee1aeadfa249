// Stand-in for UnityEngine.EventSystems event data: BaseEventData, PointerEventData and RaycastResult as plain state.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }

        public EventSystem eventSystem { get; }
        public bool used { get; private set; }

        public void Use() => used = true;

        public void Reset() => used = false;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public List<GameObject> hovered { get; } = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public int pointerId { get; set; } = -1;
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }

        /// <summary>
        /// This gives one line, unlike Unity's multi-line listing of the pointer state.
        /// </summary>
        public override string ToString() => $"PointerEventData(position {position}, button {button}, press {pointerPress?.name}, enter {pointerEnter?.name})";
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance;
        public int index;
        public Vector2 screenPosition;

        /// <summary>
        /// Only the gameObject counts here, while Unity's isValid also needs a raycaster module.
        /// </summary>
        public bool isValid => gameObject != null;

        public void Clear() => this = default;
    }
}

// Stand-in for UnityEngine.EventSystems.EventSystem: the host names the UI object under the pointer and its handlers get the pointer events;
// while a press is held, each frame the pointer has moved drags what was pressed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

// No renderer to raycast: host calls (PointerEnter/PointerDown/PointerUp/Click/Drag) say which object the pointer is over,
// and the events go to its handlers in the order Unity's input module sends them.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public abstract class BaseInputModule : UIBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        private PointerEventData m_Pointer;
        private Vector2 m_HoverPosition;

        // The scene's EventSystem; one is made (kept across scene loads) when the game needs it and none exists.
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                {
                    var go = new GameObject("EventSystem");
                    DontDestroyOnLoad(go);
                    s_Current = go.AddComponent<EventSystem>();
                }

                return s_Current;
            }
            set => s_Current = value;
        }

        private void OnEnable()
        {
            if (s_Current == null) s_Current = this;
        }

        private void OnDisable()
        {
            if (ReferenceEquals(s_Current, this)) s_Current = null;
        }

        private PointerEventData PointerData => m_Pointer ??= new PointerEventData(this);

        // A held press (PointerDown until PointerUp) follows the pointer: begin drag on its first move, then drag.
        private void Update()
        {
            var data = m_Pointer;
            if (data == null || data.rawPointerPress == null || data.pointerDrag == null) return;
            var position = PointerPosition();
            if (position == data.position) return;
            data.delta = position - data.position;
            data.position = position;
            m_HoverPosition = position;
            if (!data.dragging)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                data.dragging = true;
            }

            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
        }

        // The object the pointer is over, while the pointer stays where it was when the host put it there.
        public GameObject hoveredObject => HitAt(PointerPosition());

        private static Vector2 PointerPosition() =>
            UnityEngine.InputSystem.Pointer.current != null ? UnityEngine.InputSystem.Pointer.current.position.ReadValue() : Vector2.zero;

        private GameObject HitAt(Vector2 position)
        {
            var over = PointerData.pointerEnter;
            if (over == null || !over.activeInHierarchy || !IsRaycastTarget(over)) return null;
            return (position - m_HoverPosition).sqrMagnitude < 1f ? over : null;
        }

        // A Graphic with raycastTarget off (or disabled) is not hit; an object without Graphic is hit through its children.
        private static bool IsRaycastTarget(GameObject go)
        {
            var graphics = go.GetComponents<Graphic>();
            return graphics.Length == 0 || graphics.Any(g => g.raycastTarget && g.isActiveAndEnabled);
        }

        public bool IsPointerOverGameObject() => hoveredObject != null;

        public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hit = HitAt(eventData.position);
            if (hit != null)
                raycastResults.Add(new RaycastResult { gameObject = hit, screenPosition = eventData.position, index = 0 });
        }

        // Host: the pointer (at its current position) is now over target; exit/enter go to the objects left and entered.
        public bool PointerEnter(GameObject target)
        {
            if (target == null || !target.activeInHierarchy || !IsRaycastTarget(target))
            {
                Debug.Log($"[EventSystem] {(target == null ? "null" : target.name)} can't be pointed at (inactive or not a raycast target)");
                return false;
            }

            var data = PointerData;
            data.position = PointerPosition();
            m_HoverPosition = data.position;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = target, screenPosition = data.position };
            HandleEnterExit(data, target);
            return true;
        }

        // Host: the pointer leaves the UI.
        public void PointerExit()
        {
            var data = PointerData;
            data.pointerCurrentRaycast = default;
            HandleEnterExit(data, null);
        }

        // Host: a button goes down over target.
        public bool PointerDown(GameObject target, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            if (!PointerEnter(target)) return false;
            var data = PointerData;
            data.Reset();
            data.button = button;
            data.delta = Vector2.zero;
            data.dragging = false;
            data.eligibleForClick = true;
            data.pressPosition = data.position;
            var pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            data.pointerPress = pressed;
            data.rawPointerPress = target;
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
            if (data.pointerDrag != null)
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
            return true;
        }

        // Host: the button comes up where the pointer is; a click if it is still over what was pressed, a drop if dragging.
        public void PointerUp()
        {
            var data = PointerData;
            data.position = PointerPosition();
            var over = HitAt(data.position);
            if (data.pointerPress != null)
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
            if (data.pointerDrag != null && data.dragging)
            {
                if (over != null) ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.dropHandler);
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            }

            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
            data.pointerDrag = null;
            data.dragging = false;
        }

        // Host: a full click on target.
        public bool Click(GameObject target, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            if (!PointerDown(target, button)) return false;
            PointerUp();
            return true;
        }

        // Host: press on target, drag onto dropTarget (or off the UI when null) and release there.
        public bool Drag(GameObject target, GameObject dropTarget)
        {
            if (!PointerDown(target)) return false;
            var data = PointerData;
            if (data.pointerDrag != null)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                data.dragging = true;
                if (data.pointerPress != data.pointerDrag)
                {
                    ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                    data.eligibleForClick = false;
                    data.pointerPress = null;
                    data.rawPointerPress = null;
                }
            }

            if (dropTarget != null) PointerEnter(dropTarget);
            else PointerExit();
            if (data.dragging) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            PointerUp();
            return true;
        }

        private static void HandleEnterExit(PointerEventData data, GameObject newEnter)
        {
            if (newEnter == null || data.pointerEnter == null)
            {
                foreach (var go in data.hovered.ToArray())
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
                data.hovered.Clear();
                if (newEnter == null)
                {
                    data.pointerEnter = null;
                    return;
                }
            }

            if (data.pointerEnter == newEnter && data.pointerEnter != null) return;
            var common = CommonRoot(data.pointerEnter, newEnter);
            if (data.pointerEnter != null)
            {
                for (var t = data.pointerEnter.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
                    data.hovered.Remove(t.gameObject);
                }
            }

            data.pointerEnter = newEnter;
            for (var t = newEnter.transform; t != null && t != common; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
                data.hovered.Add(t.gameObject);
            }
        }

        private static Transform CommonRoot(GameObject a, GameObject b)
        {
            if (a == null || b == null) return null;
            for (var t = a.transform; t != null; t = t.parent)
                if (b.transform == t || b.transform.IsChildOf(t))
                    return t;
            return null;
        }
    }
}

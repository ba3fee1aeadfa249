/*
 * Turns pointer input into a stick vector. OnPointerDown picks the centre, which is the press
 * point when the bound follow setting is on and the object's position otherwise, then calls OnDrag
 * right away. OnDrag clamps the pointer offset to Radius, moves Handle there and passes
 * offset/Radius to SetAxis. OnPointerUp recentres Handle and sends zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 虚拟摇杆:拖动时给出方向(-1~1);跟随设置打开时,摇杆中心为按下的位置
/// </summary>
public abstract class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float Radius = 100f;
    public RectTransform Handle;
    private string _followSettingKey;
    private Vector2 _center;

    /// <summary>
    /// 绑定“摇杆跟随”设置项
    /// </summary>
    public void BindData(string followSettingKey)
    {
        _followSettingKey = followSettingKey;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // With no setting key bound, follow stays off.
        bool follow = _followSettingKey != null && GameSetting.GetSetting<bool>(_followSettingKey);
        _center = follow ? eventData.position : (Vector2)transform.position;
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        var offset = Vector2.ClampMagnitude(eventData.position - _center, Radius);
        if (Handle != null) Handle.position = _center + offset;
        // Radius 100, pointer 150 right of centre: offset clamps to 100, axis (1, 0); at 50 right,
        // axis (0.5, 0).
        SetAxis(offset / Radius);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (Handle != null) Handle.position = transform.position;
        SetAxis(Vector2.zero);
    }

    protected abstract void SetAxis(Vector2 axis);
}

/// <summary>
/// 左摇杆:移动
/// </summary>
public class JoystickLeft : Joystick
{
    /// <summary>
    /// Static, so every left joystick writes the same pair and any code can read it.
    /// </summary>
    public static float positionX;
    public static float positionY;

    protected override void SetAxis(Vector2 axis)
    {
        positionX = axis.x;
        positionY = axis.y;
    }
}

/// <summary>
/// 右摇杆:瞄准
/// </summary>
public class JoystickRight : Joystick
{
    public static float positionX;
    public static float positionY;

    protected override void SetAxis(Vector2 axis)
    {
        positionX = axis.x;
        positionY = axis.y;
    }
}

/*
 * UI data asset holding defaults for the tips popup: its position offset, display seconds, colors
 * and fade-out seconds, used when no per-call time is supplied.
 */
using UnityEngine;
using GARMERO.UI;
using GARMERO.Item;

[CreateAssetMenu(fileName = "UIData_Tips", menuName = "GARMEROFrame/UI/UIData_Tips", order = 1)]
public class UIData_Tips : UIData
{
    /// <summary>
    /// 相对中心的偏移
    /// </summary>
    public Vector2 AnchorPos  =Vector2.zero;

    public float ShowTime = 1;

    public readonly Color FontColor= Color.white;

    /// <summary>
    /// 按钮背景颜色
    /// </summary>
    public readonly Color BackGroundColor= Color.white;
    /// <summary>
    /// 关闭过度时间
    /// </summary>
    public float CloseFadeTime = 0.3f;
}

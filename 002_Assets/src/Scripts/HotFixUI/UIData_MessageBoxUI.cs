/*
 * UI data asset with message box defaults; ShowTime is the fallback number of seconds before the
 * box hides when no time is set.
 */
using GARMERO.UI;
using GARMERO.Item;
using Lean.Pool;
using UnityEngine;

[CreateAssetMenu(fileName = "UIData_MessageBoxUI", menuName = "GARMEROFrame/UI/UIData_MessageBoxUI", order = 1)]
public class UIData_MessageBoxUI:UIData
{
    /// <summary>
    /// 自动关闭时间
    /// </summary>
    public readonly bool AutoClose;

    public float ShowTime = 0.1f;

    public readonly Color FontColor= Color.white;
}

using UnityEngine;

public interface IAimAble
{
    /// <summary>
    /// 启动瞄准
    /// </summary>
    void Enable();
    /// <summary>
    /// 禁用瞄准
    /// </summary>
    void Disable();
    /// <summary>
    /// 设置瞄准
    /// </summary>
    /// <param name="worldpos">世界坐标</param>
    void SetAim(Vector3 worldpos);
    /// <summary>
    /// 是否启用
    /// </summary>
    bool IsEnable { get; }
}

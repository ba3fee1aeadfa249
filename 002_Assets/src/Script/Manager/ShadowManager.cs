/*
 * A manager whose scene-entry override only runs the base class handling.
 */
#undef BEHAVIOR_DESIGNER
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 影子逻辑管理器
/// </summary>
public class ShadowManager:ManagerBase<ShadowManager>
{
    public override void OnEnterScene()
    {
      base.OnEnterScene();
    }
}

using UnityEngine;

/// <summary>
/// 遮挡物：场景里挡在相机与玩家之间的物体，身上一个 Trigger 碰撞体放在 Shelter 层(22)。
/// 相机的 FindShelterTrigger 碰到时隐藏它(和子物体)的渲染，离开时重新显示。
/// </summary>
public class Shelter : MonoBehaviour, IShelter
{
    public void Show()
    {
        SetRenderers(true);
    }

    public void Hide()
    {
        SetRenderers(false);
    }

    private void SetRenderers(bool show)
    {
        foreach (var renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.enabled = show;
        }
    }
}

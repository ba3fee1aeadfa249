/// <summary>
/// 遮挡物：相机与玩家之间的物体（Shelter 层），相机的 FindShelterTrigger 进入时隐藏，离开时重新显示。
/// </summary>
public interface IShelter
{
    void Show();

    void Hide();
}

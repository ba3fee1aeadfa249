/// <summary>
/// Rogue 新一波开始：WelvavelRogue 在场上存活敌人数归零时发布，EventManager 订阅后通知 SubRogueWaveBegin 的监听者
/// </summary>
public struct OnRogueWaveBegin
{
}

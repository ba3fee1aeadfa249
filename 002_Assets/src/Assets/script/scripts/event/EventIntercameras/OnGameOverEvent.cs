/// <summary>
/// 游戏结束（玩家死亡）：Logic_Player 发布，LevelManager、InputManager、UnitCameraFollow_U 订阅
/// </summary>
public struct OnGameOverEvent
{
}

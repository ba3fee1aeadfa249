/// <summary>
/// Rogue 通关：UI_RogueComplete 点击回到主菜单时发布
/// </summary>
public struct OnRoguePass
{
}

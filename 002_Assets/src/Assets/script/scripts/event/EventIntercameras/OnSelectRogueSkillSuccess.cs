/// <summary>
/// Rogue 技能选择结束：UI_RogueSelectSkill 选中技能或放弃选择时发布
/// </summary>
public struct OnSelectRogueSkillSuccess
{
}

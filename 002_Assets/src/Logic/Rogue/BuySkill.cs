/*
 * Constructing this struct stores the skill type and opens the RogueSkill UI right away.
 */
using UnityEngine;

public struct OnBeginSelectRogueSkill
{
    public OnBeginSelectRogueSkill(string skillType)
    {
        this.skillType = skillType;
        ManagerBase<UIManager>.Instance.OpenUI("RogueSkill");
    }
    public string skillType;
}

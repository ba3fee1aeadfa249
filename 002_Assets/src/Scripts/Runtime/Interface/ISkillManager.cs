using UnityEngine;

public interface ISkillManager
{
    /// <param name="skillName">技能名称</param>
    /// <param name="skillHolderData">技能持有者</param>
    /// <returns>返回技能唯一ID</returns>
    public int UseSkill(string skillName, HolderData skillHolderData);

    public void RemoveSkill(GameObject holder, string skillName);

    /// <summary>
    /// Takes the ID that UseSkill returned, unlike RemoveSkill, which matches holder and name.
    /// </summary>
    public void RemoveSkillById(int Skillid);

    /// <summary>
    /// 移除所有技能
    /// </summary>
    /// <param name="holder"></param>
    public void RemoveAllSkill(GameObject holder);

    public void Clear(); // 清理全局技能
}

/// <summary>
/// Skill identifiers with explicit integer values; None is zero.
/// </summary>
public enum SkillType
{
    None = 0,

    ShotGunShoot = 1,
    
    TempleSkill = 2
}

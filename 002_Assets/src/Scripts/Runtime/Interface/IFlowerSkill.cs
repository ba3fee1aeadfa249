/// <summary>
/// Attack capability that triggers the flower skill through UseFlower.
/// </summary>
public interface IFlowerSkill : IAttackAble
{
    void UseFlower();
}

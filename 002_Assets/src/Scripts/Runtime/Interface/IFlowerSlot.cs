/// <summary>
/// 花朵装备栏位（花朵技能通过 GetAttackByType&lt;IFlowerSkill&gt; 获取）
/// </summary>
public interface IFlowerSlot : IWeaponSlots
{
}

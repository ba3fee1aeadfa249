/// <summary>
/// 护甲装备栏位
/// </summary>
public interface IArmorSlots : IEquipAbleSlots
{
}

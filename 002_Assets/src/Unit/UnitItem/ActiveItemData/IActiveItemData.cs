/*
 * Lets slots read or replace the item data an object carries.
 */
namespace GARMERO.Item
{
    /// <summary>
    /// 携带物品运行时数据的物体（地面物品、UI物品、装备逻辑）
    /// </summary>
    public interface IActiveItemData
    {
        ActiveItemData ActiveData { get; set; }
    }
}

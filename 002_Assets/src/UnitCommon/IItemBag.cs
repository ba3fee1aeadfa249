using GARMERO.Data;

namespace GARMERO.Item
{
    /// <summary>
    /// 物品背包
    /// </summary>
    public interface IItemBag : IBag<ActiveItemData, ActiveItemData>, IBindData<Inventory>
    {
    }
}

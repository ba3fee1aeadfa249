namespace GARMERO.Data
{
    /// <summary>
    /// 可装备物品
    /// </summary>
    public interface IActiveEquipment
    {
        /// <summary>
        /// 指示物品是否已经被玩家装备（例如，是否已经被穿戴或使用）。
        /// </summary>
        bool IsEquiped { get; set; }

        BodyPointType BodyPointPart { get; set; } // 支持的身体部位

        /// <summary>
        /// 武器可以附带耐久度
        /// </summary>
        int Health { get; set; }
        
        bool First { get; set; }
    }
}

/// <summary>
/// Exchange is 0, so a default-initialized field selects Exchange.
/// </summary>
public enum PickEquipmentType
{
    /// <summary>
    /// 交换
    /// </summary>
    Exchange,
    
    /// <summary>
    /// 追加
    /// </summary>
    Append
}

/// <summary>
/// 可以缩小Unit 的逻辑
/// </summary>
public interface IUnitMini : IInterface
{
    
    void UnitMiniOpen();
    void UnitMiniClose();
}

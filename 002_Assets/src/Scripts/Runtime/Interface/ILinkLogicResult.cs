/// <summary>
/// 逻辑操作的结果（可继续链式处理，如卸下装备后回收或掉落）
/// </summary>
public interface ILinkLogicResult
{
}

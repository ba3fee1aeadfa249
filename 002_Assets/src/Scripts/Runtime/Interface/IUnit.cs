using GARMERO;

/// <summary>
/// 所有通过资源加载获得/手动生成的Game object 都继承于此
/// </summary>
public interface IUnit : IShowHide, IPauseAble
{
    /// <summary>
    /// Also IShowHide and IPauseAble, so every unit can be shown, hidden and paused.
    /// </summary>
    void Init();
}

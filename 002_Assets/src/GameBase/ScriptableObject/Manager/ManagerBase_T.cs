/// <summary>
/// 带静态单例的管理器基类：ManagerBase&lt;XXXManager&gt;.Instance 即当前使用的管理器资源。
/// 资源被加载(OnEnable)时若还没有实例就先占位，GameEntryBase 调用 Initialize 时以它为准；
/// 退出游戏时清空。
/// </summary>
public abstract class ManagerBase<T> : ManagerBase where T : ManagerBase<T>
{
    public static T Instance { get; set; }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The first asset loaded claims Instance only if it is empty; Initialize later overwrites
        // it unconditionally.
        if (Instance == null)
        {
            Instance = (T)this;
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        Instance = (T)this;
    }

    public override void OnQuitGame()
    {
        base.OnQuitGame();
        // Only the current instance clears it, so quitting another asset of the same type leaves
        // Instance set.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}

using GARMERO.GameProgress;
using VContainer;

/// <summary>
/// 所有管理器(ScriptableObject)的基类。
/// GameEntryBase 在启动时对 NeedManagers 依次调用 Initialize；
/// 每次进入场景时先调用 Build 让管理器向场景容器注册自己的内容，再把管理器本身
/// AsSelf().AsImplementedInterfaces() 注册进场景容器，所以 Start(IStartable) 在每个场景容器建好后调用一次，
/// Tick(ITickable) / FixedTick(IFixedTickable) 每帧由容器驱动；
/// 场景切换时调用 OnQuitScene / OnEnterScene，退出游戏时调用 OnQuitGame(来自 ScriptDataBase)。
/// 下面的虚方法都是给子类重写的钩子，子类重写时先调用 base。
/// </summary>
public abstract class ManagerBase : ScriptDataBase, IManager
{
    /// <summary>
    /// 游戏启动时(根容器构建时)调用一次
    /// </summary>
    public virtual void Initialize()
    {
    }

    /// <summary>
    /// 场景容器构建时调用，在这里向场景容器注册管理器需要的其他内容
    /// </summary>
    public virtual void Build(IContainerBuilder builder)
    {
    }

    /// <summary>
    /// 场景容器建好后的第一帧调用(IStartable)
    /// </summary>
    public virtual void Start()
    {
    }

    /// <summary>
    /// 每帧调用(ITickable)
    /// </summary>
    public virtual void Tick()
    {
    }

    /// <summary>
    /// 每个物理帧调用(IFixedTickable)
    /// </summary>
    public virtual void FixedTick()
    {
    }

    /// <summary>
    /// 进入场景(场景容器注入完成后)调用
    /// </summary>
    public virtual void OnEnterScene()
    {
    }

    /// <summary>
    /// 退出场景(场景容器销毁前)调用
    /// </summary>
    public virtual void OnQuitScene()
    {
    }
}

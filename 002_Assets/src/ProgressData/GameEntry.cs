/*
 * A game entry asset that exposes the game's managers as static shortcuts and registers
 * MessagePipe event brokers in the scene's container. Most shortcuts resolve through
 * Instance.GetManager. FxManager, InputManager and ObjectPoolManager read their own singleton
 * Instance instead. RegistEvent registers the MessagePipe core first, then one scoped broker for
 * each event type, all sharing one options object.
 */
using GARMERO.Item;
using UnityEngine;
using MessagePipe;
using UnityEngine.InputSystem;
using VContainer;
using VContainer.Unity;
using GARMERO.Combat;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Pool;

[CreateAssetMenu(fileName = "GameEntry", menuName = "GARMEROFrame/GameProgress/GameEntry", order = 1)]
public class GameEntry : GameEntryBase
{
    /// <summary>
    /// Holds the options shared by every broker registered in RegistEvent, and is rebuilt on each
    /// call.
    /// </summary>
    MessagePipeOptions _messagePipeOptions;

    #region 管理器

    /// <summary>
    /// Reads FxManager's own singleton rather than going through GetManager, so it does not depend
    /// on this entry's Instance.
    /// </summary>
    public static FxManager FxManager
    {
        get { return FxManager.Instance; }
    }

    /// <summary>
    /// Shortcuts like this one go through the base Instance, so they rely on that instance being
    /// set and holding the requested manager.
    /// </summary>
    public static LevelManager LevelManager
    {
        get { return Instance.GetManager<LevelManager>(); }
    }
    
    public static ScriptableObjectManager ScriptableObjectManager
    {
        get { return Instance.GetManager<ScriptableObjectManager>(); }
    }

    public static InputManager InputManager
    {
        get { return InputManager.Instance; }
    }

    public static ImportantEntityManager ImportantEntityManager
    {
        get { return Instance.GetManager<ImportantEntityManager>(); }
    }
    public static CombatManager CombatManager
    {
        get { return Instance.GetManager<CombatManager>(); }
    }
    public static GARMERO.Sound.SoundManager Sound
    {
        get { return Instance.GetManager<GARMERO.Sound.SoundManager>(); }
    }
    public static SkillManager SkillManager
    {
        get { return Instance.GetManager<SkillManager>(); }
    }
    public static RayManager RayManager
    {
        get { return Instance.GetManager<RayManager>(); }
    }
    public static TimeLineManager TimelineManager
    {
        get { return Instance.GetManager<TimeLineManager>(); }
    }
    public static ObjectPoolManager ObjectPoolManager
    {
        get { return ObjectPoolManager.Instance; }
    }
    public static BuffManager BuffManager
    {
        get { return Instance.GetManager<BuffManager>(); }
    }

    public static GroundLayer25DManager GroundLayer25DManager { get
        {
            return Instance.GetManager<GroundLayer25DManager>();
        }
    }
    
    public static WeaponManager WeaponManager
    {
        get { return Instance.GetManager<WeaponManager>(); }
    }
    
    public static ComboManager ComboManager
    {
        get { return Instance.GetManager<ComboManager>(); }
    }

    public static ZombieManager ZombieManager
    {
        get { return Instance.GetManager<ZombieManager>(); }
    }

    public static UpdateManager UpdateManager
    {
        get { return Instance.GetManager<UpdateManager>(); }
    }
    
    public static BulletManager BulletManager
    {
        get { return Instance.GetManager<BulletManager>(); }
    }
    
    #endregion

    /// <summary>
    /// Left empty: this entry adds no scene registrations or inject-time work of its own.
    /// </summary>
    protected override void OnSceneBuild(IContainerBuilder builder)
    {
    }

    protected override void OnSceneInject(IObjectResolver container)
    {
    }

    protected override void RegistEvent(IContainerBuilder builder)
    {
        Debug_M.Log("EventManager build");
        _messagePipeOptions = new MessagePipeOptions();
        // A scoped lifetime ties each broker to the container scope it is registered in, so a new
        // scope gets fresh brokers rather than sharing root ones.
        _messagePipeOptions.InstanceLifetime = InstanceLifetime.Scoped;
        // Registers the core MessagePipe services that the brokers below build on.
        builder.RegisterMessagePipe();
        builder.RegisterMessageBroker<OnListenEvent>(_messagePipeOptions);
        builder.RegisterMessageBroker<OnShow2DGroundLayerEvent>(_messagePipeOptions);
        builder.RegisterMessageBroker<OnGameOverEvent>(_messagePipeOptions);
        builder.RegisterMessageBroker<OnGamePassEvent>(_messagePipeOptions);
        builder.RegisterMessageBroker<OnAddItemToEvent>(_messagePipeOptions);

        // The second group of brokers covers the Rogue skill-selection, wave-begin and pass
        // events.
        builder.RegisterMessageBroker<OnBeginSelectRogueSkill>(_messagePipeOptions);
        builder.RegisterMessageBroker<OnSelectRogueSkillSuccess>(_messagePipeOptions);
        builder.RegisterMessageBroker<OnRogueWaveBegin>(_messagePipeOptions);
        builder.RegisterMessageBroker<OnRoguePass>(_messagePipeOptions);
    }
}

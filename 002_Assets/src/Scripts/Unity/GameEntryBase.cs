/*
 * Drives game startup and the scene lifecycle over a VContainer scope hierarchy. LoadData sets the
 * static Instance and loads saves. FirstRootBuilder initializes the listed managers and tools and
 * moves the game state from Load to Begin. FirstInject enters the first scene, and FirstBeginGame
 * hands over to the level manager. Each scene gets a child scope that registers and injects the
 * managers and extra data, and QuitScene disposes that scope and saves. Time scale is arbitrated
 * by a permission-levelled controller, so several callers can slow or pause the game at once.
 */
using GARMERO.Data;
using UnityEngine;
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using MessagePipe;
using GARMERO.NetWork;
using GARMERO.Utility;
using VContainer;
using VContainer.Unity;


namespace GARMERO.GameProgress
{
    public abstract class GameEntryBase : ScriptDataBase
    {
        /// <summary>
        /// Set by LoadData. The static time-scale and pause helpers go through it, so they fail if
        /// called before LoadData.
        /// </summary>
        public static GameEntryBase Instance;
        
        public SaveLoaderManager SaveLoaderEntry;
        public readonly string Version = "1.3.4.1";
        public bool EditorMode = true;
        public Debug_M DebugM;
        public List<ManagerBase> NeedManagers;
        public List<ToolBase> NeedToolBases;
        public List<ScriptDataBase> OtherScriptData;
        public List<GameObject> NeedOpenDebug;
        public DeviceType NowDevice;
        
        private GameState _gameState;
        /// <summary>
        /// Created in SceneBuild, so the time-scale calls require a scene to have been entered.
        /// </summary>
        private Controller<float> _timeScaleController;

        [SerializeField] [Inject] private LifetimeScope _rootLifetimeScope;
        
        [SerializeField] private LifetimeScope _sceneLifeTimeScope;
        
        
        public GameState GameState => _gameState;
        public event Action<GameState> OnGameStateChange;

        public int GameFrame;
        /// <summary>
        /// Filled by InitManager, keyed by each manager's exact runtime type.
        /// </summary>
        private Dictionary<Type, ManagerBase> _managers;
        public string DeviceName => SystemInfo.deviceName;

        private bool IsEditorMode()
        {
            return EditorMode;
        }
        
        public bool IsPause => Time.timeScale <= 0;
        
        private float TimeScale
        {
            get => Time.timeScale;
            set => Time.timeScale = value;
        }

        
        public async UniTask LoadData()
        {
            Instance = this;
            DebugM.LoadSetting();
            await SaveLoaderEntry.LoadDataAll();
        }
        
        
        //启动管理器启动内容
        public void FirstRootBuilder(IContainerBuilder builder)
        {
            // The state is Load while managers and tools initialize and Begin afterwards, and
            // OnGameStateChange subscribers see both changes.
            SetGameSate(GameState.Load);
            SaveLoaderEntry.Init(builder);
            InitManager();
            InitTools();
            InitDebug();
            SetGameSate(GameState.Begin);
            ConnectManager.Instance.Connect();    
        }

        private void InitDebug()
        {
            
        }

        /// <summary>
        /// 游戏根节点注入
        /// </summary>
        public void FirstInject(IObjectResolver container)
        {
            EnterScene();
        }

        public void FirstBeginGame()
        {
            LevelManager.Instance.FirstEnter();
        }
        
        protected abstract void OnSceneInject(IObjectResolver container);
        protected abstract void OnSceneBuild(IContainerBuilder builder);

        protected abstract void RegistEvent(IContainerBuilder builder);
        
        /// <summary>
        /// 场景构造器
        /// </summary>
        private void SceneBuild(IContainerBuilder builder)
        {
            SetGameSate(GameState.Build);
            // Outside editor mode, the device is forced to Android.
            if (!EditorMode)
            {
                NowDevice = DeviceType.Android;
            }

            // The default scale is 1. The set and get strategies below decide which permission
            // level's request takes effect.
            _timeScaleController = new Controller<float>(1, SetTimeScaleStrategy, GetStateStrategy,
                GetLevelStrategy<float>.HighestGetLevel);
            RegistEvent(builder);
            //加载工具类和管理器
            BuildManager(builder);
            //加载场景中的设置
            OnSceneBuild(builder);
        }

        /// <summary>
        /// 获取当前状态
        /// </summary>
        private float GetStateStrategy(Controller<float> stateLevels)
        {
            // maxLevel stays at int.MinValue, so the level test accepts every entry. The predicate
            // therefore matches any entry whose scale differs from the default by at least 0.0001,
            // and when none does, the default scale is returned.
            int maxLevel = int.MinValue;
            var defaultState = stateLevels.GetDefaultState;
            var findResult = stateLevels.Find((level,state)=> 
            {
                if (level >= maxLevel && MyTools.GetAbs(defaultState - state) >= 0.0001f)
                {
                    return true;
                }
                return false;
            });

            return findResult == null ? defaultState : findResult.Value.Item2;
        }

        private void SetTimeScaleStrategy(Controller<float> data, float state, int level)
        {
            // Requests below 1 are stored under the caller's level. A request of 1 or more
            // withdraws that level's request instead of storing it.
            if (state < 1.0f)
            {
                data.SetData(state, level);
            }
            else
            {
                data.RemoveData(level);
            }
        }
        
        //注入内容构造
        private void SceneInject(IObjectResolver container)
        {
            SetGameSate(GameState.Inject);
            // MessagePipe's static API now resolves from the scene container, before the managers
            // and the scene are injected.
            GlobalMessagePipe.SetProvider(container.AsServiceProvider());
            InjectManager(container);
            OnSceneInject(container);
        }
        
        //生命周期
        public void ResetPauseState()
        {
            _timeScaleController.Reset();
            // Clears every level's request and returns time to normal speed.
            TimeScale = 1;
        }

        public static bool SetTimeScale(float timeScale, int permission = 1)
        {
            Debug_M.Log($"settimescale:{timeScale}");
            Instance._timeScaleController.SetStateUseStrategy(timeScale, permission);
            Instance.TimeScale = Instance._timeScaleController.GetState();
            // Returns true when the applied scale is at or below the requested one. Example:
            // PauseGame with permission 1 stores 0 at level 1, so the scale becomes 0, and because
            // 0 ≤ 0, input is disabled.
            if (Instance.TimeScale <= timeScale)
                return true;
            return false;
        }

        public static void PauseGame(bool pasue = true, int permission = 1)
        {
            if (pasue)
            {
                if (SetTimeScale(0, permission))
                {
                    GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Disable, permission);
                }
            }
            else
            {
                // Unpausing removes this level's request. With no other request stored, the scale
                // returns to 1, and because 1 ≤ 1, input is enabled again.
                if (SetTimeScale(1, permission))
                {
                    GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Enable, permission);
                }
            }
        }
        
        private void InitManager()
        {
            _managers = new Dictionary<Type, ManagerBase>();
            foreach (var manager in NeedManagers)
            {
                // Two managers of the same type overwrite each other in the map, though both are
                // still initialized.
                _managers[manager.GetType()] = manager;
                manager.Initialize();
            }
        }

        public T GetManager<T>() where T : ManagerBase 
        {
            if (_managers == null)
            {
                return null;
            }
            var type = typeof(T);
            // Lookup is by exact type, so asking for a base type of a registered manager returns
            // null.
            if (_managers.ContainsKey(type))
            {
                return (T)_managers[type];
            }
            Debug.LogWarning("Manager of type " + type.Name + " not found.");
            return null;
        }

        private void InitTools()
        {
            foreach (var tool in NeedToolBases)
            {
                tool.InitTool();
            }
        }

        private void QuitTools()
        {
            foreach (var tool in NeedToolBases)
            {
                tool.QuitGame();
            }
        }
        
        private void BuildManager(IContainerBuilder builder)
        {
            foreach (ScriptDataBase scriptData in OtherScriptData)
            {
                builder.RegisterInstance(scriptData).AsSelf();
            }
            foreach (var manager in NeedManagers)
            {
                // Each manager adds its own registrations before the manager instance itself is
                // registered.
                manager.Build(builder);
                builder.RegisterInstance<ManagerBase>(manager).AsSelf().AsImplementedInterfaces();
                Debug_M.Log("加载Manager:" + manager.name);
            }
        }

        private void InjectManager(IObjectResolver inject)
        {
            foreach (var manager in NeedManagers)
            {
                // Runs after the scene container is built, so the managers' injected members are
                // filled from the scene's registrations.
                inject.Inject(manager);
            }
            
        }
        
        
        public void SetGameSate(GameState gameState)
        {
            _gameState = gameState;
            OnGameStateChange?.Invoke(gameState);
        }

        private void OnGameFrameChange(int frame)
        {
            Application.targetFrameRate = frame;
            GameFrame = frame;
        }
        
        public virtual void QuitScene()
        {
            SetGameSate(GameState.QuitScene);
            foreach (var manager in NeedManagers)
            {
                (manager as IManager)?.OnQuitScene();
            }

            if (_sceneLifeTimeScope != null)
            {
                // Disposing the child scope releases everything that was registered for the scene.
                _sceneLifeTimeScope.Dispose();
                _sceneLifeTimeScope = null;
            }

            SaveLoaderEntry.SaveAll();
            // Unsubscribed here because EnterScene subscribes again for each scene.
            GameSetting.UnSubSettingChange<int>("GameFrame",OnGameFrameChange);
        }

        public virtual void EnterScene()
        {
            ComponentCacheTool.ClearInterfaceCacheAll();
            SetGameSate(GameState.EnterScene);
            // SceneBuild configures the child scope, and the resulting container is then used for
            // injection.
            _sceneLifeTimeScope = _rootLifetimeScope.CreateChild(SceneBuild);
            SceneInject(_sceneLifeTimeScope.Container);
            ResetPauseState();
            foreach (var manager in NeedManagers)
            {
                (manager as IManager)?.OnEnterScene();
            }
            SetGameSate(GameState.Running);
            // The value returned by SubSettingChange is passed straight to OnGameFrameChange, so
            // the current frame setting applies immediately as well as on later changes.
            OnGameFrameChange(GameSetting.SubSettingChange<int>("GameFrame",OnGameFrameChange));
            SaveLoaderEntry.InJectSoData(_sceneLifeTimeScope.Container);
        }

        public virtual void QuitGame()
        {
            foreach (var manager in NeedManagers)
            {
                manager.OnQuitGame();
            }
            QuitTools();
            TimeScale = 1;
            // Subscribers are dropped before saving and quitting.
            OnGameStateChange = null;
            SaveLoaderEntry.SaveAll();
            Application.Quit();
        }
    }
}

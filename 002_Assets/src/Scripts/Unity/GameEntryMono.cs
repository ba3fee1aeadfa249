/*
 * Boots the game from a scene object: on Awake it loads GameEntry data and builds a persistent
 * VContainer root scope that registers GameEntry. Then, gated by flags that OnEnable and Start
 * set, it injects GameEntry, starts the game and toggles the debug objects. On application quit it
 * tears down the shared state.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace GARMERO.GameProgress
{
    public class GameEntryMono : SingletonMono<GameEntryMono>
    {
        /// <summary>
        /// These are switched on when Debug_M.IsDebug is true and off otherwise, and only after
        /// FirstBeginGame has run.
        /// </summary>
        public List<GameObject> DebugOpenGOs;
        
        public GameEntryBase GameEntry;
        protected override void Awake()
        {
            base.Awake();
            // Fire-and-forget: Awake returns at once, and the sequence continues over later
            // frames.
            BeginGame().Forget();
        }

        private LifetimeScope _lifetimeScope;

        private async UniTask BeginGame()
        {
            await GameEntry.LoadData();
            _lifetimeScope = LifetimeScope.Create(RootLiftTimeBuild);
            DontDestroyOnLoad(_lifetimeScope.gameObject);
            // WaitUntil polls once per frame, so injection cannot run before OnEnable has set the
            // flag, even if LoadData finished synchronously.
            await UniTask.WaitUntil(() => _isEnable);

            _lifetimeScope.Container.Inject(GameEntry);
            GameEntry.FirstInject(_lifetimeScope.Container);
            
            // Start runs after OnEnable, so FirstBeginGame sees a GameEntry that is already
            // injected.
            await UniTask.WaitUntil(() => _isStart);
            GameEntry.FirstBeginGame();
            foreach (var debugGo in DebugOpenGOs)
            {
                if (Debug_M.IsDebug)
                {
                    debugGo.gameObject.SetActive(true);
                }
                else
                {
                    debugGo.gameObject.SetActive(false);
                }
            }
        }

        

        //根节点构造
        private void RootLiftTimeBuild(IContainerBuilder builder)
        {
            // Runs when the scope builds its container, and sets Instance again from inside the
            // builder callback.
            Instance = this;
            DontDestroyOnLoad(gameObject);
            builder.RegisterInstance(GameEntry).AsSelf();
            GlobalCancel.Init();
            // GameEntry adds its own registrations only after its instance is registered and
            // GlobalCancel is initialised.
            GameEntry.FirstRootBuilder(builder);
        }

        
        private bool _isEnable = false;
        private void OnEnable()
        {
            _isEnable = true;
        }

        private bool _isStart = false;
        private void Start()
        {
            _isStart = true;
        }

        private void OnApplicationQuit()
        {
            // Cancellation is disposed before QuitGame runs.
            GlobalCancel.Dispose();
            GameEntry.QuitGame();
            ImportantObjectSetting.Destroy();
        }

        private void OnDisable()
        {
            
        }

        protected void OnDestroy()
        {
            
        }
    }
}

/*
 * Keeps the current level and drives every scene transition. Each ChangeScene overload first
 * cancels the NowScene token, then runs one fixed async sequence: it notifies ISceneExit
 * behaviours, unloads NowLevel, quits the scene and waits 0.1 s. It then swaps NowLevel, enters
 * the scene, resets the token, loads the level, runs its loaded orders and notifies ISceneEnter
 * behaviours. Start subscribes to game-pass and game-over events and OnQuitGame disposes them.
 * NowLevel must be set, as FirstEnter does, before any transition, because it is unloaded first.
 */
using System;
using Cysharp.Threading.Tasks;
using MessagePipe;
using GARMERO.Pool;
using GARMERO.Sound;
using UnityEngine;
using VContainer;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace GARMERO.GameProgress
{
    [CreateAssetMenu(fileName = "LevelManager", menuName = "GARMEROFrame/Manager/LevelManager", order = 1)]
    public class LevelManager : ManagerBase<LevelManager>
    {
        [SerializeField] protected List<LevelData> LevelProgress;
        /// <summary>
        /// Decides whether SceneMonoExit and SceneMonoEnter also reach behaviours on inactive
        /// objects.
        /// </summary>
        public FindObjectsInactive _findObjectsInactive = FindObjectsInactive.Exclude;
        public LevelData NowLevel;
        public LevelData EnterLevel;
        public LevelData MainLevel;
        public LevelData SettingLevel;
        [Inject] private ObjectPoolManager _objectPoolManager;
        [Inject] private ISubscriber<OnGameOverEvent> _onGameOVer;
        [Inject] private ISubscriber<OnGamePassEvent> _onGamePass;
        [Inject] private ISoundManager _soundManager;
        [Inject] private InputManager _inputManager;


        IDisposable _disposable_GameOVer;
        IDisposable _disposable_GamePass;
        public void FirstEnter()
        {
            // The first transition unloads EnterLevel and then loads MainLevel.
            NowLevel = EnterLevel;
            GoToMenu();
        }

        public override void Start()
        {
            base.Start();
            _disposable_GameOVer = _onGameOVer.Subscribe(OnGameOVer);
            _disposable_GamePass = _onGamePass.Subscribe(OnGamePass);
        }

        public LevelData[] GetChallengeLevel()
        {
            // Matches any level whose flags include Challenge, in LevelProgress order.
            return LevelProgress.Where(p => p.sceneType.HasFlag(SceneType.Challenge)).ToArray();
        }

        public void Restart()
        {
            ChangeScene(NowLevel);
            // The target is NowLevel itself, so this call reaches the same LevelData whatever step
            // the transition has reached.
            NowLevel.Restart();
        }
        public void GoToSetting()
        {
            ChangeScene(SettingLevel);
        }
        public void GoToMenu()
        {
            ChangeScene(MainLevel);
        }
        public void NextLevel()
        {
            LevelData nextLevel = NowLevel.NextLevel;
            // With no next level, the current level is told through NoNextLevel and no transition
            // starts.
            if (nextLevel == null)
            {
                Debug_M.Log("没有下一关了:" + NowLevel.name);
                NowLevel.NoNextLevel();
                return;
            }
            ChangeScene(nextLevel);
        }
        public void ChangeScene(SceneType sceneType)
        {
            // The cancel happens before the lookup, so an unmatched type still cancels the
            // NowScene token without the reset a transition would do.
            GlobalCancel.CancelTocken(GlobalCancel.TockenType.NowScene);

            // Exact equality, unlike GetChallengeLevel's HasFlag, so a level carrying extra flags
            // is not matched. The first match wins.
            LevelData _level = LevelProgress.Where(p => p.sceneType == sceneType).FirstOrDefault();
            if (_level == null)
            {
                return;
            }


            ChangeSceneAsyc(_level).Forget();
        }

        public void ChangeScene(LevelData nextlevelData)
        {
            GlobalCancel.CancelTocken(GlobalCancel.TockenType.NowScene);
            ChangeSceneAsyc(nextlevelData).Forget();
        }


        async UniTask ChangeSceneAsyc(LevelData nextlevelData)
        {

            SceneMonoExit();

            // NowLevel still names the outgoing level here and through the wait below.
            await NowLevel.UnLoad();

            GameEntryBase.Instance.QuitScene();

            await UniTask.WaitForSeconds(0.1f);

            // NowLevel is switched before EnterScene, so code run from there already sees the new
            // level.
            NowLevel = nextlevelData;
            GameEntryBase.Instance.EnterScene();
            // The token is reset before Load so loading work is not tied to the cancellation
            // issued by ChangeScene.
            GlobalCancel.ResetCancle(GlobalCancel.TockenType.NowScene);
            GlobalCancel.ResetTocken(GlobalCancel.TockenType.NowScene);

            await NowLevel.Load();
            await NowLevel.TriggerLoadedOrders();

            // Runs only after Load and TriggerLoadedOrders finish, and receives the new level's
            // sceneType.
            SceneMonoEnter();
        }
        void SceneMonoExit()
        {
            var sceneExits = MonoBehaviour.FindObjectsByType<MonoBehaviour>(
                 _findObjectsInactive, FindObjectsSortMode.InstanceID)
                 .OfType<ISceneExit>();
            foreach (var item in sceneExits)
            {
                item.OnSceneExit();
            }

        }
        void SceneMonoEnter()
        {
            //设计给一旦载入就去做初始化的
            Debug_M.Log("Find_ISceneEnter>>>>>");
            // InstanceID sorting gives a stable call order among the found behaviours.
            var sceneEnters = MonoBehaviour.FindObjectsByType<MonoBehaviour>(
                _findObjectsInactive, FindObjectsSortMode.InstanceID).OfType<ISceneEnter>();
            foreach (var sceneEnter in sceneEnters)
            {
                Debug_M.Log("ISceneEnter:" + ((sceneEnter as MonoBehaviour).gameObject.name));
                sceneEnter.OnSceneEnter(NowLevel.sceneType);
            }
        }
        public void OnGamePass(OnGamePassEvent onGamePassEvent)
        {
            PassGameProgress(onGamePassEvent).Forget();
        }

        async UniTask PassGameProgress(OnGamePassEvent onGamePassEvent)
        {
            _soundManager.StopAllMusic();

            await NowLevel.GamePass();


            // Input is disabled after GamePass finishes and before the next transition. Nothing
            // here turns it back on.
            _inputManager.SetPlayerInputEnable(ControllerState.Disable);

            NextLevel();
            Debug_M.Log("游戏过关");



        }

        public void OnGameOVer(OnGameOverEvent onGameOverEvent)
        {
            _soundManager.StopAllMusic();

            // Game over only runs the level's GameOver, without awaiting it. No scene change
            // follows here.
            NowLevel.GameOver().Forget();
            Debug_M.Log("游戏结束");
        }


        public override void OnQuitGame()
        {
            NowLevel = EnterLevel;
            // Null-conditional because Start may not have run.
            _disposable_GameOVer?.Dispose();
            _disposable_GamePass?.Dispose();
        }

    }
}

/*
 * Describes a level as data: which scene to load, what runs around the load, and what plays on
 * entry and on game over. Load runs BeforeSceneOrders one after another and waits briefly. It then
 * loads the scene by name asynchronously, exposing the progress through GetProgress, and starts
 * the background music once loading ends. UnLoad runs the exit orders and then switches
 * synchronously to the loading level's scene if one is set. BeginLevel passes the level to the
 * level manager, which performs the change.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARMERO.GameProgress
{
    public abstract class LevelData : ScriptDataBase , ILoadSceneProgress, ILoadScene
    {
        public SceneType sceneType;
        public string levelName;

        public LevelData nextLevel;

        public LevelLoadOrderData[] SceneExitOrders;
        public LevelLoadOrderData[] BeforeSceneOrders;
        public LevelLoadOrderData[] SceneLoadedOrders;
         

        /// <summary>
        /// 场景暂定的题目
        /// </summary>
        public string LevelTitle;
        
        public Sprite SceneSprite;
        public Sprite SceneBackGround;

        public LevelData LoadingLevel;

        public SoundData GameOverSound;
   
        public SoundData BackGroundMusic;
        
        /// <summary>
        /// The scene name used for loading, which subclasses may override.
        /// </summary>
        public virtual string LevelName => levelName;

        public virtual LevelData NextLevel => nextLevel;
        
        
        private float _loadProgress;

        public virtual async UniTask TriggerLeaveLevelOrders()
        {
            //移除Object
            Debug_M.Log(name + ":ExitGame");
            // A null or empty order list finishes at once. Otherwise each order is awaited in
            // array order, so an order starts only after the previous one completes.
            if(SceneExitOrders == null || SceneExitOrders.Length == 0)
                return;
            for (int i = 0; i < SceneExitOrders.Length; i++)
            {
                await SceneExitOrders[i].Load();
            }
            await UniTask.CompletedTask;
        }

        public virtual async UniTask TriggerEnterLevelOrders()
        {
            //加载Object
            Debug_M.Log(LevelName + ":正在加载");
            if(BeforeSceneOrders == null||BeforeSceneOrders.Length == 0)
                return;
            for (int i = 0; i < BeforeSceneOrders.Length; i++)
            {
                await BeforeSceneOrders[i].Load();
            }
            Debug_M.Log(LevelName + ":加载完毕");
            await UniTask.CompletedTask;
        }
        
        public virtual async UniTask TriggerLoadedOrders()
        {
            if(SceneLoadedOrders == null||SceneLoadedOrders.Length == 0)
                return;
            for (int i = 0; i < SceneLoadedOrders.Length; i++)
            {
                await SceneLoadedOrders[i].Load();
            }
            await UniTask.CompletedTask;
        }

        public virtual async UniTask GameOver()
        {
            // Plays at the position of Logic_Player.GO, so that object must exist when this runs.
            GameOverSound.PlaySound(Logic_Player.GO.transform.position);
            await UniTask.CompletedTask;
        }

        public virtual async UniTask GamePass()
        {
            await UniTask.CompletedTask;
        }

        public void BeginLevel()
        {
            GameEntry.LevelManager.ChangeScene(this);
        }
        
        public abstract void NoNextLevel();

        public float GetProgress()
        {
            return _loadProgress;
        }

        public async UniTask Load()
        {
            // Progress restarts at 0 for each load and then follows the AsyncOperation while the
            // scene loads.
            _loadProgress = 0;
            Debug_M.Log("加载进入场景资源:" + LevelName);
            await TriggerEnterLevelOrders();
            Debug_M.Log("跳转场景:" + LevelName);
            await UniTask.WaitForSeconds(0.1f);
            // The name must match a scene included in the build settings for Unity to load it.
            AsyncOperation operation = SceneManager.LoadSceneAsync(LevelName);
            while (!operation.isDone)
            {
                _loadProgress = operation.progress;
                await UniTask.Yield();
            }
            // A null BackGroundMusic is skipped.
            BackGroundMusic?.PlayMusic();
        }
        
        

        public async UniTask UnLoad()
        {
            await TriggerLeaveLevelOrders();
            if (LoadingLevel != null)
            {
                Debug_M.Log("进入加载场景:" +LoadingLevel.name);
                // LoadScene replaces the current scene in the same frame rather than loading
                // asynchronously.
                SceneManager.LoadScene(LoadingLevel.LevelName);
            }
        }
        
        public virtual void Restart()
        {
            
        }


    }
    
        
}

/*
 * Loads ScriptDataBase assets into a guid-keyed table and hands out saved entries through a
 * SaveDataContainer. LoadDataAll must run first, because it sets the static Instance, builds the
 * container from the manifest path and fills the table. GetSO, InJectSoData and the save and load
 * methods all depend on that state. OnQuitGame notifies every asset in the table, saves, and then
 * clears Instance.
 */
using Cysharp.Threading.Tasks;
using FishNet.Managing;
using GARMERO.GameProgress;
using System;
using System.Collections.Generic;
using UnityEngine;
using VContainer;
using VContainer.Unity;
namespace GARMERO.Data
{
    /// <summary>
    /// 曾用名
    /// </summary>
    [CreateAssetMenu(fileName = "SaveLoadManager", menuName = "GARMEROFrame/SaveLoad/SaveLoadManager", order = 1)]
    public class SaveLoaderManager : ScriptDataBase
    {
        /// <summary>
        /// Static access point used by SavedSerilizedScripatable; it is null before LoadDataAll and
        /// after OnQuitGame.
        /// </summary>
        public static SaveLoaderManager Instance;
        [Inject] private LifetimeScope _lifetimeScope;
        Dictionary<string, ScriptDataBase> _soDataTables;
        public GameData GameData;
        SaveDataContainer _saveDataContainer;
        public SavePathData SavePathData;
        public LoadMode LoadMode;
        
        private ScriptDataBase[] allSo;
        public async UniTask LoadDataAll()
        {
            // Each call replaces the container and the table, so assets loaded by an earlier call
            // are dropped from lookups.
            Instance = this;
            _saveDataContainer = new SaveDataContainer(SavePathData.SaveFileManifestFile);
            _soDataTables = new Dictionary<string, ScriptDataBase>();
            // Only the Resources mode fills allSo here, loading every ScriptDataBase under any
            // Resources folder.
            if (LoadMode == LoadMode.Resouces)
            {
                //全部加载直接加载
                allSo = Resources.LoadAll<ScriptDataBase>("");
                Debug.Log($"加载SO数据:{allSo.Length}个");
            }
            foreach (var item in allSo)
            {
                // A duplicate guid logs an error, and the later asset still overwrites the earlier
                // one in the table.
                if (item.guid == null || item.guid.Length <= 0 || _soDataTables.ContainsKey(item.guid))
                {
                    Debug.LogError($"没有这个东西:{item.name}");
                }
                _soDataTables[item.guid] = item;
            }
            Debug.Log($"数据初始化:{allSo.Length}");
            await UniTask.CompletedTask;
        }

        /// <summary>
        /// GameData first registers its own content into the builder, then is registered as itself
        /// so resolved objects can receive it.
        /// </summary>
        public void Init(IContainerBuilder builder)
        {
            GameData.LoadData(builder);
            builder.RegisterInstance(GameData).AsSelf();
        }

        private void QuitAllSo()
        {
            if (_soDataTables != null)
            {
                foreach (var item in _soDataTables)
                {
                    item.Value.OnQuitGame();
                }
            }
        }

        public T GetSO<T>(string guid) where T : ScriptDataBase
        {
            // The cast throws InvalidCastException if the guid belongs to an asset of another
            // type; an unknown guid logs a warning and gives null.
            if (_soDataTables.TryGetValue(guid, out var result))
            {
                return (T)result;
            }
            else
            {
                Debug_M.LogWorning($"没有:{guid}");
                return null;
            }
        }

        /// <summary>
        /// 储存数据
        /// </summary>
        public void SaveAll()
        {
            GameData.SaveData();
            _saveDataContainer.SaveAllData();
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveData<T>(string key, T data) where T : ISaveReadAble
        {
            _saveDataContainer.AddData(new SaveData(key, data));
        }
        /// <summary>
        /// 删除某一数据
        /// </summary>
        public void RemoveData(string key)
        {
            _saveDataContainer.RemoveData(key);
        }

        public void SaveData<T>(SaveData saveData) where T : ISaveReadAble
        {
            _saveDataContainer.AddData(saveData);
        }

        /// <summary>
        /// 加载储存的数据
        /// </summary>
        public T LoadData<T>(string key) where T : ISaveReadAble
        {
            // A missing key gives default(T), which is null for reference types.
            var data = _saveDataContainer.GetData<T>(key);
            if (data == null)
            {
                return default(T);
            }
            else
            {
                return data;
            }
        }
        /// <summary>
        /// 加载储存的数据，有默认值
        /// </summary>
        public T LoadData<T>(string key, T defaultData) where T : ISaveReadAble
        {
            var data = _saveDataContainer.GetData<T>(key);
            // When nothing is stored, the default is returned and also added under key; for
            // example, a first LoadData("opts", x) stores x, so the next SaveAll writes it.
            if (data == null)
            {
                data = defaultData;
                SaveData<T>(key, data);
            }
            return data;
        }
        /// <summary>
        /// 可以将ScriptObjectData中的数据注入到依赖注入的字段中
        /// </summary>
        /// <param name="container"></param>
        public void InJectSoData(IObjectResolver container)
        {
            // Needs the table built by LoadDataAll; it injects each asset from the given resolver.
            foreach (var item in _soDataTables)
            {
                container.Inject(item.Value);
            }
        }

        public override void OnQuitGame()
        {
            // Assets get their quit callback before SaveAll writes, and Instance is cleared last,
            // so later lookups through Instance no longer reach this manager.
            QuitAllSo();
            SaveAll();
            Instance = null;
        }

    }
}

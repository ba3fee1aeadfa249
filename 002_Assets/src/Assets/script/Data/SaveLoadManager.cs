/*
 * Loads every ScriptDataBase asset from Resources when the manager initializes, indexes them by
 * guid for GetSO lookups, and opens a SaveDataContainer that holds keyed ISaveReadAble records in
 * memory. On each scene entry, every loaded asset is injected through the lifetime scope and then
 * told OnLoad. On scene quit the container is written to disk; on game quit the assets get
 * OnQuitGame before that same write. SavedSerilizedScripatable stores only a guid and resolves the
 * asset back through the manager's singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using System;
using VContainer.Unity;
using VContainer;
namespace BelmeLix.Data{
    [CreateAssetMenu(fileName ="SaveLoadManager",menuName ="GARMEROFrame/SaveLoad/SaveLoadManager", order = 1)]
    public class SaveLoadManager : ManagerBase<SaveLoadManager> 
    {
        /// <summary>
        /// Used in OnEnterScene to fill the [Inject] members of each data asset, because assets
        /// loaded through Resources are not built by the container.
        /// </summary>
        [Inject] private LifetimeScope _lifetimeScope;
        //进行unity资源读取的世界
        private Dictionary<string, ScriptDataBase> _soDataTables;

        /// <summary>
        /// Created in LoadAllData, so SaveData, LoadData and RemoveData only work after Initialize
        /// has run.
        /// </summary>
        private SaveDataContainer _saveDataContainer;
        public readonly SavePathData SavePathData;

        public LoadMode LoadMode;
        private bool isloaded;

        /// <summary>
        /// Every loaded asset in load order; OnEnterScene walks this array rather than the guid
        /// table.
        /// </summary>
        private ScriptDataBase[] allSo;
        
        public override void Initialize()
        {
            base.Initialize();
            _soDataTables = new Dictionary<string, ScriptDataBase>();
            // Forget does not leave work pending here: LoadAllSo awaits only an already completed
            // task, so its whole body, including LoadAllData, has run by the time Initialize
            // returns.
            LoadAllSo().Forget();
        }

        public override void OnEnterScene()
        {
            base.OnEnterScene();


            // This runs on every scene entry, so each asset is injected and gets OnLoad once per
            // scene, not once per game.
            foreach (var scriptDataBase in allSo)
            {   _lifetimeScope.Container.Inject(scriptDataBase);
                scriptDataBase.OnLoad();


            }
            Debug_M.Log("SaveLoadManager 加载");


        }

        private async UniTask LoadAllSo()
        {
            switch (LoadMode)
            {
                case LoadMode.Resouces:
                // An empty path loads every ScriptDataBase found under all Resources folders.
                allSo = Resources.LoadAll<ScriptDataBase>("");
                Debug_M.Log($"加载SO数据:{allSo.Length}个");
                break;
                
            }

            foreach (var item in allSo)
            {
                // For a second asset carrying a guid that is already in the table, GeneralGuid
                // runs first, and the asset is then stored under whatever guid it holds after that
                // call.
                if(item.guid==null||item.guid.Length<=0||_soDataTables.ContainsKey(item.guid))
                {
                    item.GeneralGuid();
                }
                _soDataTables[item.guid]=item;
            }
            Debug_M.Log($"数据初始化:{allSo.Length}");

            await UniTask.CompletedTask;
            // The save container is opened only after the asset table is built.
            LoadAllData();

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

        private void OnGetSo(ScriptDataBase[] scriptDataBases)
        {
            if (allSo != null)
            {   allSo=allSo.Concat(scriptDataBases).ToArray();
            }
            else
            {   allSo=scriptDataBases;
            }
            
        }

        public T GetSO<T>(string guid) where T: ScriptDataBase
        {   
            
            if (_soDataTables.TryGetValue(guid, out var value))
            {
                // The cast throws InvalidCastException if the asset under this guid is not a T; an
                // unknown guid logs an error and returns null instead.
                return (T)value;
            }
            Debug_M.LogErr("没有:" + guid);
            return null;
        }
        private void SaveAll()
        {
            
            _saveDataContainer.SaveAllData();

        }

        private void LoadAllData()
        {
            // The container reads its existing file here; when the loader returns null it starts
            // with no records.
            _saveDataContainer=new SaveDataContainer(SavePathData.SaveFileManifestFile);

        }

        public void SaveData<T>(string key,T data) where T : ISaveReadAble
        {
           
            // A record with the same key replaces the earlier one; nothing reaches disk until
            // SaveAll runs.
            _saveDataContainer.AddData(new SaveData(key,data));
        }

        public void RemoveData(string key)
        {
            _saveDataContainer.RemoveData(key);
        }

        public void SaveData<T>(SaveData saveData) where T : ISaveReadAble
        {
            _saveDataContainer.AddData(saveData);
        }

        public T LoadData<T>(string key) where T : ISaveReadAble
        {
            // A missing key gives default, which is null for class types, and writes nothing.
            T t = _saveDataContainer.GetData<T>(key);
            if (t != null)
            {
                return t;
            }

            return default;
        }


        /// <summary>
        /// 当不存在的时候自动加载的对象数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultData"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T LoadData<T>(string key,T defaultData) where T : ISaveReadAble
        {
            T t = _saveDataContainer.GetData<T>(key);
            if (t == null)
            {
                // On a miss, the supplied default is stored under the key, so it is written on the
                // next SaveAll and later calls return that same instance.
                t=defaultData;
                SaveData(key,t);
            
            }

            return t;
        }

        public override void OnQuitScene()
        {
            base.OnQuitScene();
            // Each scene exit writes every record to the save file.
            SaveAll();
        }
        public override void OnQuitGame()
        {
            // Assets get OnQuitGame first, so anything they store through SaveData during it is
            // already in the container when it is written.
            QuitAllSo();
            SaveAll();
        }

   
    }

    /// <summary>
    /// Minimal serializable ISaveReadAble samples with default field values.
    /// </summary>
    [Serializable]
    public class SaveTest : ISaveReadAble
    {   public  string Name="HelloWorld";


    }
    [Serializable]
    public class SaveTest2 : ISaveReadAble
    {   public  string Name2="HelloWorlddadas";


    }

    /// <summary>
    ///  可存储数据的容器 使用静态Json转换
    /// </summary>
    [Serializable]
   public class SaveDataContainer
    {   private string filename;
        /// <summary>
        /// Only this list goes into the file; the dictionary and filename are plain private fields,
        /// so SaveAllData copies the dictionary into the list before writing.
        /// </summary>
        [SerializeReference] private List<SaveData> saveFiles;
        private Dictionary<string,SaveData> saveFilesDic;
        public SaveDataContainer(string filename)
        {   
            this.filename=filename;
            // Loads a whole SaveDataContainer of this type from disk and keeps only its record
            // list.
            var data=FileHelper.LoadSerializationClass<SaveDataContainer>(FileHelper.PathType.ApplicationSave,filename);
            if(data==null)
            {
                saveFiles=new List<SaveData>();
            }
            else
            {
                saveFiles=data.saveFiles;
            }
            
            // ToDictionary throws ArgumentException if the file holds two records with the same
            // key.
            saveFilesDic=saveFiles.ToDictionary(p=>p.key,p=>p);
            

        }
        public void AddData(SaveData asaveData)
        {
           saveFilesDic[asaveData.key]=asaveData;  
        }

        public void RemoveData(string key)
        {
           saveFilesDic.Remove(key);
        }
        public T GetData<T>(string key) where T:ISaveReadAble
        {
            if (saveFilesDic.TryGetValue(key, out var value))
            {
                // The cast throws if the stored object is not a T.
                return (T)(value.data);
            }
            return default;
        }

        public void SaveAllData()
        {   if(saveFilesDic!=null)
            {
                // The list is rebuilt from the dictionary so that additions and removals made
                // since loading are the ones serialized.
                saveFiles=saveFilesDic.Select(p=>p.Value).ToList();
                FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave,filename,this);
                Debug.Log("SaveAllData:"+filename);
            }
            
        }
   


    }

    [Serializable]
   public class SaveData
    {   public string key;
        /// <summary>
        /// SerializeReference keeps the concrete type of the interface value so it can be rebuilt
        /// on load.
        /// </summary>
        [SerializeReference]public ISaveReadAble data;
        public SaveData(string key,ISaveReadAble data)
        {
            this.key=key;
            this.data=data;
        }
    }

     /// <summary>
    /// 用于序列化ScriptableData
    /// 这个的意思是 unity会自动拿到最近的 ScriptableData的子对象数据 保存
    /// 但是由于经常需要用到接口IO 所以写了这个方法  然后子类需要继承这个新 SerializableData类
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>

     [Serializable] public class SavedSerilizedScripatable<T> where T:ScriptDataBase
    {
        /// <summary>
        /// Only the guid is serialized; _so is not, so after deserialization Get has to resolve the
        /// asset by guid.
        /// </summary>
        [SerializeField] private string guid;

        private T _so;

        public SavedSerilizedScripatable(T soData)
        {
            guid=soData.guid;
            _so=soData;
        }

        public T Get
        {
            get
            {
                // The resolved asset is not stored back into _so, so every Get after
                // deserialization repeats the lookup; a failed lookup logs and returns null.
                if (_so == null&&!string.IsNullOrEmpty(guid))
                {   var so= SaveLoadManager.Instance.GetSO<T>(guid);
                    if (so != null)
                    {
                        return so;
                    }

                    Debug_M.LogErr($"不存在:{so}");
                }
                return _so;
            }
        }


    }

}

/*
 * Keeps keyed SaveData entries in one file through FileHelper. The constructor loads a saved copy
 * of this class, takes its list, and indexes it by key. AddData, RemoveData and GetData work only
 * on the dictionary, so changes reach disk only when SaveAllData rebuilds the list from the
 * dictionary and serializes the whole object.
 */
using GARMERO.GameProgress;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GARMERO.Data
{
    /// <summary>
    /// 和SaveLoadManager类不同的是，这个类不会动态搜索物体
    /// </summary>
    [Serializable]
    public class SaveDataContainer
    {
        string filename;
        [SerializeReference] private List<SaveData> saveFiles;
        private Dictionary<string, SaveData> saveFilesDic;
        public SaveDataContainer(string filename)
        {
            this.filename = filename;
            // The loaded object is a separate instance; only its list is taken over.
            var saved = FileHelper.LoadSerializationClass<SaveDataContainer>(FileHelper.PathType.ApplicationSave, filename);
            if (saved == null)
            {
                saveFiles = new List<SaveData>();
            }
            else
            {
                saveFiles = saved.saveFiles;
            }

            // 创建字典，忽略为 null 的元素和数据为 null 的元素
            if (saveFiles != null)
            {
                // Entries that are null or hold null data are left out, so the next save drops
                // them. Keys must be unique, because ToDictionary throws on a repeated key.
                saveFilesDic = saveFiles
                    .Where(p => p != null) // 过滤掉 null 项
                    .Where(p => p.data != null)
                    .ToDictionary(p => p.key, p => p); // 按 key 构建字典
            }
            else
            {
                saveFilesDic = null;
                return;
            }
        }

        public void AddData(SaveData saveData)
        {
            // The indexer replaces any entry already stored under the same key.
            saveFilesDic[saveData.key] = saveData;
        }

        public void RemoveData(string key)
        {
            // Removing a key that is absent does nothing.
            saveFilesDic.Remove(key);
        }
        public T GetData<T>(string key) where T : ISaveReadAble
        {
            if (saveFilesDic.TryGetValue(key, out var saveData))
            {
                // The cast throws when the stored data is of another type; a missing key returns
                // default, which is null for reference types.
                return (T)saveData.data;
            }
            return default(T);
        }

        public void SaveAllData()
        {
            if (saveFilesDic != null)
            {
                // The serialized list is rebuilt here so the file matches the dictionary as it is
                // now.
                saveFiles = saveFilesDic.Select(p => p.Value).ToList();
                FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave, filename, this);
                Debug.Log($"SaveAllData:{filename}");
            }
        }

    }

}

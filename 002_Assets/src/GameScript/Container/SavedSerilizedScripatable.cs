/*
 * Refers to a ScriptDataBase asset through its guid; only the guid carries SerializeField, and the
 * object field does not. After deserialization, Get looks the asset up lazily through
 * SaveLoaderManager.Instance, which must have finished LoadDataAll, and then caches it.
 */
using GARMERO.GameProgress;
using System;
using UnityEngine;

namespace GARMERO.Data
{
    [Serializable]
    public class SavedSerilizedScripatable<T> where T : ScriptDataBase
    {
        public SavedSerilizedScripatable(T soData)
        {
            guid = soData.guid;
            _so = soData;
        }
        [SerializeField] private string guid;
        private T _so;
        public T Get
        {
            get
            {
                // If the lookup finds nothing, a warning is logged and null is returned, and the
                // next access tries again.
                if (_so == null && !string.IsNullOrEmpty(guid))
                {
                    _so = SaveLoaderManager.Instance.GetSO<T>(guid);
                    if (_so != null)
                    {
                        return _so;
                    }
                    else
                    {
                        Debug_M.LogWorning($"不存在:{_so}");
                    }
                }
                return _so;
            }
        }
    }
}

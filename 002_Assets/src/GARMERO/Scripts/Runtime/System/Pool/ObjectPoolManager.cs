/*
 * Wraps LeanPool to spawn and despawn GameObjects while tracking, per instance, whether it is in
 * use or free and an optional callback for its return. SpawnObject either registers an existing
 * instance as a pre-clone in the prefab's pool or takes one from LeanPool, then notifies each
 * IObjectPool component and marks the instance in use. BackToPool notifies them again, marks the
 * instance free, runs the callback and despawns. Initialize must run first because it creates both
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using Lean.Pool;
using GARMERO;
using UnityEngine;

namespace GARMERO.Pool
{
    [CreateAssetMenu(fileName = "ObjectPoolManager", menuName = "GARMEROFrame/Manager/ObjectPoolManager", order = 1)]
    public class ObjectPoolManager : ManagerBase<ObjectPoolManager> 
    {
        /// <summary>
        /// Each spawn overwrites the instance's entry, including with null, and the entry remains
        /// after despawn.
        /// </summary>
        private Dictionary<GameObject, Action> _hideAction;
        private Dictionary<GameObject, UsingState> _allObjectStates;
        

        public override void Initialize()
        {
            base.Initialize();
            _hideAction = new Dictionary<GameObject, Action>();
            _allObjectStates = new Dictionary<GameObject, UsingState>();
        }

        public override void OnQuitGame()
        {
            _hideAction = null;
            _allObjectStates = null;
        }

        //实例化一个对象
        public GameObject SpawnObject(GameObject prefab, Vector3? spawnPos = null, Quaternion? spawnQuaternion = null,GameObject preObject=null, Action hideAction=null,Transform parent=null)
        {
            if (prefab == null) return null;
            GameObject spawnObject;

            // With preObject no instance is created, and spawnPos, spawnQuaternion and parent are
            // ignored.
            if (preObject!=null)
            {
                spawnObject = preObject;
                LeanGameObjectPool leanPool;
                // A missing pool is created with room for 300 instances and Persist off, then
                // linked to the prefab so later spawns reuse it.
                if (!LeanPool.Links.ContainsKey(prefab))
                {
                    leanPool = new GameObject($"{prefab}_Pool").AddComponent<LeanGameObjectPool>();
                    leanPool.Capacity = 300; //最大池子数量
                    leanPool.Persist = false;
                    LeanPool.Links.Add(prefab,leanPool);
                }
                else
                {
                    leanPool = LeanPool.Links[prefab];
                    Debug_M.LogWorning("已经存在:"+prefab.name+"池子了");
                }
                
                leanPool.AddPreClone(spawnObject);
            }
            else
            {
                if (parent == null)
                {
                    // Null position and rotation fall back to Vector3.zero and
                    // Quaternion.identity.
                    spawnObject = LeanPool.Spawn(prefab, spawnPos ?? Vector3.zero, spawnQuaternion ?? Quaternion.identity);
                }
                else
                {
                    spawnObject = LeanPool.Spawn(prefab, spawnPos ?? Vector3.zero, spawnQuaternion ?? Quaternion.identity, parent);
                }
            }
            if (spawnObject.TryGetInterfaces<IObjectPool>(out var poolObjects))
            {
                foreach (var poolObject in poolObjects)
                {
                    poolObject.GetFromPool();
                }
            }

            _hideAction[spawnObject] = hideAction;
            if (!_allObjectStates.ContainsKey(spawnObject))
            {
                _allObjectStates[spawnObject] = UsingState.Using;
            }

            // Marked in use on every spawn, even when the instance was already tracked.
            _allObjectStates[spawnObject] = UsingState.Using; //从池中拿数据，视为在使用
            return spawnObject;
        }
        
        

        /// <summary>
        /// The parent defaults to the UI form parent. The Vector3 anchor is narrowed to the Vector2
        /// anchoredPosition, so its z is dropped, and scale is reset to one.
        /// </summary>
        public GameObject SpawnObjectUI(GameObject prefab, Vector3? anchorPos = null, Transform parent = null, Action hideAction = null)
        {
            if (prefab == null) return null;
            var uiParent = ImportantObjectSetting.GetUIFormParent().transform;
            if (parent != null)
            {
                uiParent = parent;
            }

            var uiObj = SpawnObject(prefab, hideAction: hideAction, parent: uiParent);
            var rect = uiObj.GetComponent_C<RectTransform>();
            uiObj.transform.SetParent(uiParent);
            rect.anchoredPosition = anchorPos ?? Vector3.zero;
            uiObj.transform.localScale = Vector3.one;
            return uiObj;
        }

        //返回到对象池
        public void BackToPool(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }

            // Returning an already free instance only logs, and the rest still runs.
            if (_allObjectStates.TryGetValue(obj, out var state) && state == UsingState.Free)
            {
                Debug_M.Log(obj.name + "已经返回了对象池");
            }

            var poolObjects = obj.GetInterfaces<IObjectPool>();
            if (poolObjects != null)
            {
                foreach (var poolObject in poolObjects)
                {
                    poolObject.OnBackToPool();
                }
            }

            if (!_allObjectStates.ContainsKey(obj))
            {
                _allObjectStates.Add(obj,UsingState.Free);
            }

            _allObjectStates[obj] = UsingState.Free;
            
            // The callback runs after the instance is marked free and before the despawn.
            if (_hideAction.TryGetValue(obj, out var hideAction))
            {
                hideAction?.Invoke();
            }
            
            LeanPool.Despawn(obj,0);
        }


        public override void OnQuitScene()
        {
            base.OnQuitScene();
            
            // This bypasses BackToPool, so the states and callbacks kept here are not updated.
            LeanPool.DespawnAll(); //取消所有实例化的物品
        }

        
    }
}

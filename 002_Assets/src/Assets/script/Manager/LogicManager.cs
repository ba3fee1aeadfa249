/*
 * Pools GameObjects that carry an ILogic component, keeping a free list per prefab on top of the
 * injected ObjectPoolManager. ShowLogic and ShowUILogic reuse a free instance or spawn a new one,
 * inject it, run Init then Show and mark it Using. BackToLogicPool hides an instance and puts it
 * back on its prefab's free list, at once or after a delay. Initialize must run first because it
 * creates the maps and the root.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using MessagePipe;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.Pool;
using UnityEngine;
using UnityEngine.Serialization;
using VContainer;
using VContainer.Unity;

[CreateAssetMenu(fileName = "LogicManager", menuName = "GARMEROFrame/Manager/LogicManager")]
public class LogicManager : ManagerBase<LogicManager>, System.IDisposable
{
    [Inject] private ObjectPoolManager _objectPoolManager;
    [Inject] private LifetimeScope _lifetimeScope;
    [Inject] private ImportantEntityManager _importantEntityManager;

    /// <summary>
    /// Holds the state of every instance handed out; the entry stays after the object is freed,
    /// which is how a second return is detected.
    /// </summary>
    Dictionary<GameObject, UsingState> _objectState;
    /// <summary>
    /// Instances ready for reuse, grouped by source prefab; reuse takes the first element.
    /// </summary>
    Dictionary<GameObject, List<GameObject>> _freeLogics;
    private Dictionary<GameObject, LifetimeScope> _childLifetimeScopes;
    /// <summary>
    /// Links each instance to its prefab so a returned object lands in the right free list.
    /// </summary>
    private Dictionary<GameObject, GameObject> _goToPrefab;

    /// <summary>
    /// Parent for returned objects, kept across scene loads.
    /// </summary>
    GameObject LogicRoot;

    public override void Initialize()
    {
        base.Initialize();

        _objectState = new Dictionary<GameObject, UsingState>();
        _freeLogics = new Dictionary<GameObject, List<GameObject>>();
        _goToPrefab = new Dictionary<GameObject, GameObject>();
        _childLifetimeScopes = new Dictionary<GameObject, LifetimeScope>();
        LogicRoot = new GameObject("LogicRoot");
        DontDestroyOnLoad(LogicRoot);
    }

    public GameObject ShowLogic(ScriptDataBase itemData, GameObject prefab, Vector3? position = null,System.Action<GameObject> onInit = null,System.Action<GameObject> onShow = null, Transform parent=null)
    {
        if (!_freeLogics.ContainsKey(prefab))
        {
            _freeLogics[prefab] = new List<GameObject>();
        }

        GameObject gameObject = null;

        // With no free instance the pool manager spawns one at the given position and parent.
        if (_freeLogics[prefab].Count <= 0)
        {
            gameObject=_objectPoolManager.SpawnObject(prefab, position, null,null,null,parent);
        }
        else
        {
            gameObject = _freeLogics[prefab][0];
            _freeLogics[prefab].RemoveAt(0);
            // A reused instance keeps its current parent when none is given, and a null position
            // puts it at the local origin.
            if (parent != null)
            {
                gameObject.transform.SetParent(parent);
            }

            gameObject.transform.localPosition = position ?? Vector3.zero;
            
            
        }

        // Injection runs on every show, reused or new, ahead of the callbacks, in the order
        // onInit, Init, onShow, mark Using, then Show.
        _lifetimeScope.Container.InjectGameObject(gameObject);

        onInit?.Invoke(gameObject);
        
        gameObject.GetInterface<ILogic>().Init();
        onShow?.Invoke(gameObject);
        SignGo(gameObject, UsingState.Using);
       
        gameObject.GetInterface<ILogic>().Show(itemData);

        // Only the first show records the prefab; later shows of the same instance keep that
        // mapping.
        if (!_goToPrefab.ContainsKey(gameObject))
        {
            _goToPrefab[gameObject] = prefab;
        }

        return gameObject;
    }

    public GameObject ShowUILogic(ItemData itemData, GameObject prefab, Vector3? achorpos = null,
     System.Action<GameObject> onInit = null, System.Action<GameObject> onShow = null, Transform parent = null)
    {
        if (!_freeLogics.ContainsKey(prefab))
        {
            _freeLogics[prefab] = new List<GameObject>();
        }

        GameObject gameObject = null;

        // UI logic falls back to the UI form parent, and a reused instance is always reparented.
        if (parent == null)
        {
            parent = _importantEntityManager.UIFormParent.transform;
        }
        if (_freeLogics[prefab].Count <= 0)
        {
            gameObject = _objectPoolManager.SpawnObjectUI(prefab,achorpos,parent);
        }
        else
        {
            gameObject = _freeLogics[prefab][0];
            _freeLogics[prefab].RemoveAt(0);

            gameObject.transform.SetParent(parent);
            // anchoredPosition is a Vector2, so the z of the given position is dropped.
            gameObject.GetComponent_C<RectTransform>().anchoredPosition = achorpos ?? Vector3.zero;
        }

        _lifetimeScope.Container.InjectGameObject(gameObject);

        onInit?.Invoke(gameObject);
        gameObject.GetInterface<ILogic>().Init();
        onShow?.Invoke(gameObject);
        SignGo(gameObject, UsingState.Using);

        gameObject.GetInterface<ILogic>().Show(itemData);

        if (!_goToPrefab.ContainsKey(gameObject))
        {
            _goToPrefab[gameObject] = prefab;
        }
        return gameObject;
    }

    private void CreateNewLifetimeScope(IContainerBuilder builder)
    {
    }
    private void SignGo(GameObject go, UsingState state)
    {
        _objectState[go] = state;
    }

    public void BackToLogicPool(GameObject gameObject,float? delay = null)
    {
        Debug_M.Log("物体返回对象池:" + gameObject.name);

        // Objects this manager never handed out are destroyed instead of pooled.
        if (!_objectState.ContainsKey(gameObject))
        {
            Debug_M.Log("对象池内没有这个Logic:" + gameObject.name);
            Destroy(gameObject);
            return;
        }

        // A second return only logs an error; the steps below still run.
        if (_objectState[gameObject] == UsingState.Free)
        {
            Debug_M.LogErr("此物体多次返回对象池:" + gameObject.name);

        }
        var needTofreePrefab = _goToPrefab[gameObject];
        // Reparenting happens at once even with a delay; the object stays marked Using until
        // DelayFree ends.
        gameObject.transform.SetParent(LogicRoot.transform);

        if (delay != null)
        {
            DelayFree(gameObject, needTofreePrefab, delay.Value).Forget();
            return;
        }
        
        gameObject.GetInterface<ILogic>().Hide();
        
        SignGo(gameObject, UsingState.Free);
        _freeLogics[needTofreePrefab].Add(gameObject);
    }

    private async UniTask DelayFree(GameObject gameObject,GameObject needToFreePrefab, float delay)
    {
        // If the current scene's token is cancelled first, the object is not hidden or freed here.
        await UniTask.WaitForSeconds(delay, cancellationToken: GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        
        gameObject.GetInterface<ILogic>().Hide();
        SignGo(gameObject, UsingState.Free);
        _freeLogics[needToFreePrefab].Add(gameObject);       
        
    }
    public void BackTopoolAllLogic()
    {
        _objectState?.Where(p => p.Value == UsingState.Using).Select(p => p.Key).ToList().ForEach(x =>
        {
            x.GetInterface<ILogic>().Hide();
            Debug_M.Log($"BackTopoolAllLogic:{x.gameObject.name}");
        });
        
        #region 释放单纯的GameObject
        // p.Key uses Unity's bool conversion, so every tracked GameObject not yet destroyed, used
        // or free, goes back to the object pool.
        _objectState?.Where(p => p.Key).Select(p => p.Key).ToList().ForEach(x =>
        {
            _objectPoolManager.BackToPool(x);
            Debug_M.Log($"BackTopoolAllLogic:{x.gameObject.name}");
        });
        #endregion



        // With the maps cleared, a later return of these objects takes the destroy path in
        // BackToLogicPool.
        _objectState?.Clear();
        _freeLogics?.Clear();
        _goToPrefab?.Clear();
    }
    public override void OnQuitScene()
    {
        base.OnQuitScene();
        BackTopoolAllLogic();

        foreach (var v in _childLifetimeScopes)
        {
            v.Value.Dispose();
        }
    }
    public void Dispose()
    {
        BackTopoolAllLogic();
    }

    
}

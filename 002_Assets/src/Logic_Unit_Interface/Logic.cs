/*
 * Base for pooled game objects that drive the IUnit components on the same GameObject through a
 * shared lifecycle. Init caches those units and must run before Show, Hide, Pause or Resume,
 * because those loop over the cached array. Each lifecycle step calls the units first, then the
 * subclass hook, then the public event. Show activates the object last and Hide deactivates it
 * first, while Pause and Resume use the active state as their guard.
 */
using System;
using GARMERO;
using GARMERO.Pool;
using UnityEngine;

public abstract class Logic : MonoBehaviour, ILogic, IObjectPool
{

    public int InstanceID;
    public GARMERO.GameProgress.ScriptDataBase SelfItem;

    /// <summary>
    /// 该逻辑携带的单元
    /// </summary>
    private IUnit[] _allUnits;

    public event Action OnLogicInit;
    public event Action OnLogicShow;
    public event Action OnLogicHide;
    public void Init()
    {
        InstanceID = gameObject.GetInstanceID();
        // Units are cached once here, so units added to the GameObject later are not driven unless
        // Init runs again.
        _allUnits = gameObject.GetInterfaces<IUnit>();

        //每个挂载的单元完成Init操作
        foreach (IUnit unit in _allUnits)
        {
            unit.Init();
        }

        //逻辑完成Init操作
        OnInit();
        OnLogicInit?.Invoke();
    }

    public void Show(GARMERO.GameProgress.ScriptDataBase selfItem = null)
    {
        // Null is a valid value and clears any data left from the previous show.
        SelfItem = selfItem;
        foreach (IUnit unit in _allUnits)
        {
            unit.Show();
        }

        OnShow();
        OnLogicShow?.Invoke();
        // Activation comes last, so when shown from a hidden state, the unit and subclass show
        // logic runs while the object is still inactive.
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        foreach (var unit in _allUnits)
        {
            unit.Hide();
        }

        OnHide();
        OnLogicHide?.Invoke();
        // Subscribers are dropped on every Hide, so handlers added for one show cycle never fire
        // in a later one and must be added again.
        OnLogicHide = null;
        OnLogicShow = null;
        OnLogicInit = null;
    }

    public void Pause()
    {
        // An inactive object is left alone, so pausing a hidden or already paused logic does not
        // pause its units a second time.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        gameObject.SetActive(false);
        foreach (var unit in _allUnits)
        {
            unit.Pause();
        }

        //Logic的自定义暂停功能
        OnPause();
    }

    public void Resume()
    {
        // An active object is left alone, so repeated Resume calls resume the units only once.
        if (gameObject.activeSelf)
        {
            return;
        }
        
        gameObject.SetActive(true);
        foreach (var unit in _allUnits)
        {
            unit.Resume();
        }

        //Logic的自定义恢复功能
        OnResume();
    }
/// <summary>
/// 该逻辑中单元需要时的自定义初始化
/// </summary>
    protected virtual void OnInit()
    {
    }

/// <summary>
/// 该逻辑中单元需要时的自定义激活
/// </summary>
    protected virtual void OnShow()
    {
    }

/// <summary>
/// 该逻辑中单元需要时的自定义隐藏
/// </summary>
    protected virtual void OnHide()
    {
    }

/// <summary>
/// 该逻辑中单元需要时的自定义暂停
/// </summary>
    protected virtual void OnPause()
    {
    }

/// <summary>
/// 该逻辑中单元需要时的自定义恢复
/// </summary>
    protected virtual void OnResume()
    {
    }

    public virtual void GetFromPool()
    {
    }

    public virtual void OnBackToPool()
    {
    }

    protected void BackToPool()
    {
        // Goes through the static LogicManager instance rather than an injected reference.
        LogicManager.Instance.BackToLogicPool(this.gameObject);
    }
}

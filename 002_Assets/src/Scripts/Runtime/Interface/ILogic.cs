/*
 * Poolable, pausable logic unit with an init, show and hide lifecycle; Show takes a
 * ScriptDataBase, and each of the three stages has its own event.
 */
using System;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Pool;

public interface ILogic : IPauseAble, IObjectPool
{
    void Init();
    
    void Show(ScriptDataBase selfItem);
    
    void Hide();

    event Action OnLogicInit;
    event Action OnLogicShow;
    event Action OnLogicHide;
}

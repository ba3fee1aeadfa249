/*
 * Base for units driven by a Logic: subclasses must supply Show and Hide, while Init, Pause and
 * Resume default to doing nothing.
 */
using GARMERO;
using UnityEngine;


public abstract class UnitBase:MonoBehaviour,IUnit
{
    public abstract void Show();
    public abstract void Hide();

    public virtual void Init()
    {
        
    }

    public virtual void Pause()
    {
        
    }

    public virtual void Resume()
    {
        
    }
    protected void LogicToPool()
    {
        // Sends the whole GameObject back through the LogicManager singleton.
        LogicManager.Instance.BackToLogicPool(gameObject);
    }
}

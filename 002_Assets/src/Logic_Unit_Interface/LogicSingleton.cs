/*
 * A generic base that publishes the most recently awakened or enabled instance, and its
 * GameObject, through static fields, so with several instances the last enabled one wins. Quitting
 * the application clears Instance but leaves GO set.
 */
using UnityEngine;

public abstract class LogicSingleton<T> : Logic where T : LogicSingleton<T>
{
    public static T Instance;
    public T instance
    {
        get
        {
            return Instance;
        }
    }
    public static GameObject GO;


    protected virtual void Awake()
    {
        Instance = this as T;
        GO = gameObject;
    }

    protected void OnEnable()
    {
        Instance = this as T;
        GO = gameObject;
    }
    private void OnApplicationQuit()
    {
        Instance = null;
    }
}

/*
 * Base for ScriptableObject settings, each exposed as a static Instance and registered as itself
 * in a VContainer builder. LoadSetting must run before Instance is read.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace GARMERO.GameProgress
{
public abstract class SettingBase : ScriptableObject
{
}
public  abstract class Setting<T> : SettingBase,ISetting where T : Setting<T>
{
    public static T Instance { get; protected set; }

    public void LoadSetting(IContainerBuilder builder)
    {
            // Instance is set before OnReadSetting, so overrides can already use it. A later load
            // replaces it.
            Instance = this as T;
            builder.RegisterInstance(this).AsSelf();

            OnReadSetting(builder);
    }

    public void SaveSetting()
    {

            OnSaveSetting();
    }

    protected virtual void OnReadSetting(IContainerBuilder builder)
    {

    }

    protected virtual void OnSaveSetting()
    {

    }

}
}

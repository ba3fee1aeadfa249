/*
 * Keeps this object active only while the OpenAimAndShoot setting is false. It subscribes to
 * changes on scene enter and unsubscribes on scene exit or destruction.
 */
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

public class UI_ISAimShootShow : MonoBehaviour,ISceneEnter,ISceneExit
{
    public void OnSceneEnter(SceneType sceneType)
    {
        GameSetting.SubSettingChange<bool>("OpenAimAndShoot", OnValueChange);
        // Applies the stored value at once, so the object is in the right state before any change
        // arrives.
        gameObject.SetActive(!GameSetting.GetSetting<bool>("OpenAimAndShoot"));
    }
    void OnValueChange(bool value)
    {
        gameObject.SetActive(!value);
    }

    public void OnSceneExit()
    {
        GameSetting.UnSubSettingChange<bool>("OpenAimAndShoot", OnValueChange);
    }

    private void OnDestroy()
    {
        GameSetting.UnSubSettingChange<bool>("OpenAimAndShoot", OnValueChange);
    }

}

/*
 * Shows this object only while the OpenScreenAim setting is false. The setting is tracked from
 * scene enter until scene exit or destruction.
 */
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

public class UI_ISScreenAim : MonoBehaviour,ISceneEnter,ISceneExit
{
    public void OnSceneEnter(SceneType sceneType)
    {
        GameSetting.SubSettingChange<bool>("OpenScreenAim",OnValueChange);
        // Sets the first state from the stored value, and a true value hides the object.
        gameObject.SetActive(!GameSetting.GetSetting<bool>("OpenScreenAim"));
    }
    void OnValueChange(bool value)
    {
        gameObject.SetActive(!value);
    }
    public void OnSceneExit()
    {
        GameSetting.UnSubSettingChange<bool>("OpenScreenAim", OnValueChange);
    }

    private void OnDestroy()
    {
        GameSetting.UnSubSettingChange<bool>("OpenScreenAim", OnValueChange);
    }
}

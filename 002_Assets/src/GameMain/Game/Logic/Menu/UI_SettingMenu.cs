/*
 * Runs the settings screen. On entering its scene, it binds the two volume sliders, the GameFrame
 * slider and the control-info toggle to their named settings, shows the persistent data folder and
 * wires its buttons. Confirm and Return both change to ReturnLevel, and the custom button changes
 * to CustomLevel.
 */
using GARMERO.GameProgress;
using GARMERO.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面的一些功能
/// </summary>
public class UI_SettingMenu : MonoBehaviour, ISceneEnter
{
    public SettingSliderValue BgmValue;
    public SettingSliderValue FxValue;
    public SettingSliderValue GameFrame;

    public SettingToggleValue ShowControlInfo;

    public TMP_Text SavePath;
    public Button Confirm;
    public Button Return;
    public Button CustomButton;

    public LevelData ReturnLevel;
    public LevelData CustomLevel;

    private void Awake()
    {
        Debug_M.Log("UI_SettingMenu Awake");
    }
    public void OnSceneEnter(SceneType sceneType)
    {
        Debug_M.Log("UISettingMenu Build");
        // Each widget is reached through its IUIBindData interface and given the setting key to
        // bind, so these strings must match the names used wherever those settings are read.
        BgmValue.GetComponent<IUIBindData<SettingSliderValue.DataType>>().BindData(new SettingSliderValue.DataType(false, "BGMVolume"));
        FxValue.GetComponent<IUIBindData<SettingSliderValue.DataType>>().BindData(new SettingSliderValue.DataType(false, "FxSoundVolume"));
        GameFrame.GetComponent<IUIBindData<SettingSliderValue.DataType>>().BindData(new SettingSliderValue.DataType(true, "GameFrame"));
        ShowControlInfo.GetComponent<IUIBindData<string>>().BindData("IsShowControllInfo");
        SavePath.text = Application.persistentDataPath;

        Return.onClick.AddListener(OnReturn);
        Confirm.onClick.AddListener(SaveSetting);
        CustomButton.onClick.AddListener(ToCustomButton);

    }

    private void ToCustomButton()
    {
        Debug_M.Log("返回菜单");
        LevelManager.Instance.ChangeScene(CustomLevel);
    }

    private void GotoSaveFile()
    {
    }
    private void SaveSetting()
    {
        // Confirm does no saving of its own here; it returns the same way Return does.
        OnReturn();
    }

    private void OnReturn()
    {
        LevelManager.Instance.ChangeScene(ReturnLevel);
    }



}

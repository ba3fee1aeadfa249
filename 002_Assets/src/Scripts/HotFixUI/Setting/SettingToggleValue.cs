/*
 * Binds a toggle to one boolean game setting named by the bound key, and stores each change,
 * showing the value SetSetting returns.
 */
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

public class SettingToggleValue:UI_Logic, IUIBindData<string>
{
    [SerializeField] private Toggle _toggle;

    private string key;
    // Start is called before the first frame update
    void Start()
    {
        _toggle.onValueChanged.AddListener(OnValueChange);
    }


    public void OnValueChange(bool value)
    {
        // Changes before BindData supplies a non-empty key are ignored.
        if (key == null || key.Length<=0)
            return;
        _toggle.isOn = GameSetting.SetSetting(key, value);
    }
    public void BindData(string data)
    {
        key = data;
        _toggle.isOn = GameSetting.GetSetting<bool>(key);
    }
     
    
}

/*
 * Drives the screen for editing the on-screen control layout. Update waits until a
 * UICanCustomManager exists, turns on its edit mode and subscribes OnPress. After that, pressing a
 * control makes it the current selection for the scale slider and the show toggle. The buttons
 * save the layout, restore the default or centred layout, or return to the menu, and leaving the
 * scene turns edit mode off.
 */
using GARMERO.GameProgress;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自定义界面的一些功能
/// </summary>
public class UI_CustomMenu : MonoBehaviour, ISceneExit
{
    public Toggle ButtonIsShow;
    public Button SaveConfirm;
    public Button GotoMainButton;

    /// <summary>
    /// 布局恢复中心位置的按钮
    /// </summary>
    public Button CenterDefaultLayout;

    /// <summary>
    /// 布局恢复默认按钮的按钮
    /// </summary>
    public Button DefaultLayoutButton;
    public Slider ButtonScale;
    public SettingToggleValue LeftButtonStick;
    public SettingToggleValue RightButtonStick;
    private bool Saving;
    private Transform nowSelectButton;
    private UICanCustomManager _uiCanCustomManager;
    
    /// <summary>
    /// 是否已经初始化了
    /// </summary>
    bool isopencustom;
    protected virtual void Awake()
    {
    
        SaveConfirm.onClick.AddListener(SaveControl);

        ButtonScale.onValueChanged.AddListener(OnChangeScaleValue);
        CenterDefaultLayout.onClick.AddListener(SetCenterLayout);
        ButtonIsShow.onValueChanged.AddListener(OnIsShowChange);
        DefaultLayoutButton.onClick.AddListener(SetDefaultLayout);


        

        GotoMainButton.onClick.AddListener(GotoMenu);

        // These are the same keys the in-game joysticks bind to, so the toggles and the joysticks
        // share those settings.
        LeftButtonStick.BindData("LeftStickFollow");
        RightButtonStick.BindData("RightStickFollow");
    }

    private void Update()
    {
        // Setup runs once: the flag skips every later frame after a manager has been found, and
        // until then the search, which includes inactive objects, repeats each frame.
        if (isopencustom)
            return;
        if (_uiCanCustomManager == null)
        {
            _uiCanCustomManager = FindAnyObjectByType<UICanCustomManager>(FindObjectsInactive.Include);
        }
        if (_uiCanCustomManager != null)
        {
            _uiCanCustomManager.gameObject.SetActive(true);
            _uiCanCustomManager.OpenCustomMode();
            _uiCanCustomManager.RegistActionOnPressCanCustom(OnPress);
            isopencustom = true;
        }
        
    }
    private void SetCenterLayout()
    {
        _uiCanCustomManager.LoadCenterLayout();
    }


    public void OnSceneExit()
    {
        _uiCanCustomManager.CloseCustomMode();
    }

    private void SaveControl()
    {
        MessageBox.ShowMessageBox(new UIActiveData(null, "保存成功!", null, null, new UITimeData(1, 1, 1)));
        _uiCanCustomManager.SaveCustomLayout();
    }

    public void OnPress(UICanCustom onPressObj)
    {
        // Pressing the already selected control does nothing. The selection is stored before the
        // widgets are set because setting them fires their change handlers, which then act on the
        // new control: a scale of 1.2 gives a slider value of 0.7, and OnChangeScaleValue turns
        // that back into 1.2.
        if (nowSelectButton == null || nowSelectButton.gameObject != onPressObj.gameObject)
        {
            nowSelectButton = onPressObj.transform;
            ButtonScale.value = onPressObj.transform.localScale.x - 0.5f;
            ButtonIsShow.isOn = onPressObj.IsShow;
        }
    }

    private void OnIsShowChange(bool value)
    {
        if (nowSelectButton != null)
        {
            var image = nowSelectButton.GetComponents<Image>();
            // A hidden control stays visible here at alpha 0.5 so it can still be picked; the
            // IsShow flag stored on UICanCustom is what the saved layout keeps.
            if (!value)
                for (int i = 0; i < image.Length; i++)
                {
                    image[i].color = image[i].color.SetAlpha(0.5f);
                }
            else
                for (int i = 0; i < image.Length; i++)
                {
                    image[i].color = image[i].color.SetAlpha(1f);
                }

            nowSelectButton.GetComponent<UICanCustom>().IsShow = value;
        }

    }
    public void OnChangeScaleValue(float value)
    {
        if (nowSelectButton != null)
        {
            // The slider value plus 0.5 becomes a uniform scale clamped to 0 through 1.5; for
            // example, a value of 1.2 gives 1.7, which is clamped to 1.5.
            nowSelectButton.transform.localScale = Vector3.one * Mathf.Clamp(value + 0.5f, 0f, 1.5f);
        }
    }

    public void SetDefaultLayout()
    {
        _uiCanCustomManager.LoadDefaultLayout();
    }
    public void GotoMenu()
    {
        LevelManager.Instance.GoToMenu();
    }
}

/*
 * Acts as the mobile control overlay. On show, the first instance to appear becomes the static
 * instance and loads the saved control layout through its UICanCustomManager. Hiding clears the
 * instance, so the next show loads the layout again.
 */
using UnityEngine;

/// <summary>
/// 安卓端的UI控制类
/// </summary>
[DisallowMultipleComponent]
public class UI_Android_Mono : UI_Logic
{
    UICanCustomManager _uiCanCustomManager;
    public static UI_Android_Mono instance;

    public JoystickLeft JoystickLeft;
    public JoystickRight JoystickRight;

    private void Awake()
    {
        _uiCanCustomManager = GetComponent<UICanCustomManager>();
    }

    private void Start()
    {
        // Both sticks bind to the same keys as the layout screen's follow toggles.
        JoystickLeft.BindData("LeftStickFollow");
        JoystickRight.BindData("RightStickFollow");
    }

    protected override void OnShow()
    {
        base.OnShow();
        if (instance == null)
        {
            instance = this;
            _uiCanCustomManager.Show();
            _uiCanCustomManager.LoadSavedLayout();
            
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        instance = null;
    }





}

/*
 * Generic UI button that sets its label and attaches click callbacks. Every callback added here
 * also plays the click sound after it runs, and hiding the button removes the listeners.
 */
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Sound;
using GARMERO.UI;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VContainer;

/// <summary>
///按钮的控制，声音
/// </summary>
public class UI_Button : UI_Logic, IUIText, IUIOnClick, IUIButton
{
    [SerializeField] private TextMeshProUGUI selfContent;
    [SerializeField] private Button self;
    [Inject] private ISoundManager _soundManager;

    /// <summary>
    /// 这里对点击事件进行了重置，移除的是所有的事件
    /// </summary>
    protected override void OnHide()
    {
        // Listeners accumulate with each SetOnClick or SetButton call, so this reset keeps a
        // reused button from running old callbacks; base.OnHide is not called.
        self.onClick.RemoveAllListeners();
    }

    public void SetText(string text)
    {
        selfContent.text = text;
    }

    public void SetOnClick(Action callback)
    {
        self.onClick.AddListener(() =>
        {
            // The click sound still plays when the callback is null.
            callback?.Invoke();
            _soundManager.PlaySound("Sound_buttonclick");
        });
    }

    public void SetButton(UIButtonData buttonData)
    {
        selfContent.text = buttonData.Content;
        self.onClick.AddListener(() => 
        {
            buttonData.OnClickAction?.Invoke();
            _soundManager.PlaySound("Sound_buttonclick");
        });
    }
}

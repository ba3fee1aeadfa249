/*
 * Game message panel that shows a title and content, plays show and hide animations, and schedules
 * an automatic hide after the bound duration. BindData wires the close button and the timer.
 * SetButtons opens an animated button under the button container for each entry. ClosePanel
 * cancels the timer and closes the panel.
 */
using Cysharp.Threading.Tasks;
using GARMERO.UI;
using UnityEngine;
using VContainer;

public class UI_GameMessage : UI_Logic, IUIBindData<UIGameMessageData>, IUIButtons
{
    public TMPro.TMP_Text Title;
    public TMPro.TMP_Text Content;
    private Animator _animator;
    private float   _surtime;

    public Transform ButtonTransform;

    public UnityEngine.UI.Button Close;

    private int _timeAction;

    protected override void OnInit()
    {
        base.OnInit();
        _animator = GetComponent<Animator>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        _animator.Play("show");
        
    }

    public void BindData(UIGameMessageData data)
    {
        Close.onClick.AddListener(HideAnimation);
        Title.text = (data.Title);
        Content.text = (data.Content);
        _surtime = data.Surtime;
        // The returned id is kept so ClosePanel can kill the pending hide.
        _timeAction = TimeLineManager.AddTimingAction(_surtime, null, null, HideAnimation);
    }

    public void SetButtons(System.Collections.Generic.List<UIButtonData> buttons)
    {
        foreach (var b in buttons)
        {
              _UIManager.OpenUI("AnimButton",new UIActiveData(null,null,null,null,null,null,null,b,ButtonTransform));
        }
    }
    
    private void HideAnimation()
    {
        _animator.Play("hide");

    }

    public void ClosePanel()
    {
        TimeLineManager.KillTimingAction(_timeAction);
        _UIManager.CloseUI("GameMessage");
        _animator.Play("show");
    }
}

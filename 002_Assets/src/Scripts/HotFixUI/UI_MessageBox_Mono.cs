/*
 * Message box that shows text and an optional image, builds pooled buttons and hides itself after
 * a time. OnShow picks the duration and starts BeginDelay. SetTime must run before OnShow for its
 * duration to be used. BeginDelay waits in unscaled time until the duration ends, a button sets
 * the close flag or the scene token is cancelled. It then returns the buttons to the logic pool,
 * unpauses the game and closes the UI.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO.GameProgress;
using GARMERO.UI;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using VContainer;

public class UI_MessageBox_Mono : UI_Logic ,IUIText, IUISprite ,IUIButtons,IUIColor,IUITime
{
    [SerializeField]
    private GameObject ButtonPrefab;
    [SerializeField]
    private Transform  ButtonContainer;
    
    [SerializeField]
    private TMPro.TMP_Text Content;
    [SerializeField]
    private Transform  ImageContainer;
    
    [SerializeField]
    private Image ImageContent;

    private List<GameObject> _buttons;

    private bool pauseGame;
    private bool _closePanle;

    private UITimeData? _uiTimeData;
    private UIData_MessageBoxUI _uiDataMessageBoxUI;
    [Inject]
    private LogicManager _logicManager;
    
    protected override void OnInit() 
    {
        _buttons = null;
        _uiTimeData = null;
        _closePanle = false;
        _buttons = new List<GameObject>();
        
        // Cast once so OnShow can read the default ShowTime; it is null if the default data is of
        // another type.
        _uiDataMessageBoxUI = defaultData as UIData_MessageBoxUI;
    }

    protected override void OnShow()
    {
        // The image area is hidden when no sprite was set.
        if (ImageContent.sprite == null)
        {
            ImageContainer.gameObject.SetActive(false);
        }
        else
        {
            ImageContainer.gameObject.SetActive(true);
        }


        // A SetTime value wins over the asset default, e.g. Surtime 3 hides after 3 seconds even
        // though ShowTime is 0.1.
        float time = (_uiTimeData==null)? _uiDataMessageBoxUI.ShowTime : _uiTimeData.Value.Surtime;
        
        Debug_M.Log($"hideTime:{time}");
        DelayHide(time);
    }
    
    public void SetText(string text)
    {
        Content.text = text;
    }

    public void SetImage(Sprite sprite)
    {
        ImageContent.sprite = sprite;
    }

    public void SetColor(UIColorData color)
    {
        // A null font color falls back to the asset default.
        Content.color = color.Font??(defaultData as UIData_MessageBoxUI).FontColor;
    }
    

    public void SetButtons(List<UIButtonData> buttons)
    {
        foreach (var b in buttons)
        {
        var button = _logicManager.ShowUILogic(null, ButtonPrefab, null, null, null,ButtonContainer);
            button.transform.localPosition = Vector3.zero;
            if (button.TryGetComponent<IUIText>(out var text))
            {
                text.SetText(b.Content);
            }
            if (button.TryGetComponent<IUIOnClick>(out var onClick))
            {
                // Combining the delegates makes each button set the close flag first and then run
                // its own action.
                onClick.SetOnClick(ClosePanel + b.OnClickAction); 
            }
            _buttons.Add(button);
        }
    }

    public void SetTime(UITimeData time)
    {
        _uiTimeData = time;
    }
    
    
    private void ClosePanel()
    {
        _closePanle = true;
    }
    
    public void DelayHide(float time)
    {
        if (defaultData.PauseGame)
        {
            // Pausing uses the same second argument that BeginDelay passes when unpausing.
            GameEntryBase.PauseGame(true,1);
        }
        BeginDelay(time).Forget();
    }

    protected async UniTask  BeginDelay(float time)
    {
        // Unscaled time is not affected by Time.timeScale, so the countdown still advances if
        // pausing changes the time scale.
        float endTime = Time.unscaledTime + time;

        while (Time.unscaledTime < endTime&&!_closePanle&&GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene))
        {
                  // Yielding on the Main token means cancelling it ends the wait with an
                  // exception, so the cleanup below does not run.
                  await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.Main));
        }
        foreach (var button in _buttons)
        {
            _logicManager.BackToLogicPool(button);
        }
        // Unpausing runs even when DelayHide did not pause.
        GameEntryBase.PauseGame(false,1);
        
        _UIManager.CloseUI("MessageBox");
        await UniTask.CompletedTask;
    }
    
}

/*
 * Tips popup that fades its background and text toward the asset's colors over a show period, then
 * fades both to transparent and closes the Tips UI. OnShow places it at the asset offset, takes
 * the show and fade durations from SetTime data or the asset defaults, and starts Close. SetColor
 * sets both colors to zero alpha, the starting point of the fade-in. SetTime must run before
 * OnShow to take effect.
 */
using System;
using Cysharp.Threading.Tasks;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

public class UI_Title_Mono : UI_Logic,IUIText,IUIColor ,IUITime
{
    [SerializeField]
    private TMPro.TMP_Text Content;
    [SerializeField]
    private Image          BackGround;

    private bool close;
    
    private float _showEndTime;
    private float _showTimeDuration;
    private float _fadeCloseTime;
    private float _fadeCloseDuration;


    private UIData_Tips _uiDataTips;
    private UITimeData? showtime;

    protected override void OnInit()
    {
          base.OnInit();
          _uiDataTips = (defaultData as UIData_Tips);
          showtime = null;

    }

    protected override void OnShow()
    {
        // AnchorPos is a Vector2, so the local z becomes 0.
        transform.localPosition = _uiDataTips.AnchorPos;
        close = false;
        _fadeCloseTime = -1;
        if (showtime == null)
        {
            _showEndTime = Time.time + _uiDataTips.ShowTime;
            _showTimeDuration = _uiDataTips.ShowTime;
        }
        else
        {
            _showEndTime = Time.time + showtime.Value.FadeShowTime;
            _showTimeDuration = showtime.Value.FadeShowTime;
        }

        if (showtime == null)
        {
            _fadeCloseDuration = _uiDataTips.CloseFadeTime;
        }
        else
        {
            _fadeCloseDuration = showtime.Value.FadeOutTime;
        }
        
       
        Close().Forget();
    }

    public void SetText(string text)
    {
        Content.text = text;
    }

    public void SetColor(UIColorData color)
    {
        // Value throws if either color is null, so callers must supply both.
        BackGround.color = color.BackGround.Value.SetAlpha(0);
        Content.color = color.Font.Value.SetAlpha(0);
    }

    public void SetTime(UITimeData time)
    {
         showtime = time;
    }

    protected async UniTask Close()
    {
        
        Color endBackGroundColor = _uiDataTips.BackGroundColor; 
        Color endContent = _uiDataTips.FontColor; 
         // Text alpha is matched to the background alpha before fading.
         Content.color = Content.color.SetAlpha(BackGround.color.a);
         
        while (Time.time < _showEndTime && !close&&GlobalCancel.GetNotCancle(GlobalCancel.TockenType.UI))
        {
        
             // The ratio grows linearly, e.g. with duration 1 and 0.25 s left it is 0.75. Each
             // frame lerps from the current color, so the colors approach their targets faster
             // than the ratio alone suggests.
             float lerpRatio = 1f - (_showEndTime - Time.time) / _showTimeDuration;
             BackGround.color = Color.Lerp(BackGround.color, endBackGroundColor, lerpRatio);
             Content.color = Color.Lerp(Content.color, endContent, lerpRatio);
             
             await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.UI));
        }

        // Transparent black, so RGB fades toward zero along with alpha.
        Color transparent = new Color(0f, 0f, 0f, 0f);
         _fadeCloseTime = Time.time + _fadeCloseDuration;
     
            // A zero fade duration skips this loop, because the end time equals the current time,
            // so the division is never reached.
            while (Time.time < _fadeCloseTime && !close&&GlobalCancel.GetNotCancle(GlobalCancel.TockenType.UI))
            {
            
                float lerpRatio = 1f - (_fadeCloseTime - Time.time) / _fadeCloseDuration;
                BackGround.color = Color.Lerp(BackGround.color, transparent, lerpRatio);
                Content.color = Color.Lerp(Content.color, transparent, lerpRatio);
                 
                await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.UI));
            }

            await  UniTask.CompletedTask;
            // Closing happens after both loops, whether they ran out or close was set; a cancelled
            // UI token throws from the yield instead.
            _UIManager.CloseUI("Tips");
    }

    /// <summary>
    /// Setting close ends whichever fade loop is running, and the UI closes right away.
    /// </summary>
    private void FadeOver()
    {
        close = true;
    }
}

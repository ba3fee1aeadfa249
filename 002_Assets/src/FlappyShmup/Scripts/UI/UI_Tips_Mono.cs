/*
 * A timed tip popup that fades in toward the configured colours, holds, then fades to transparent
 * and closes itself under the name "Tips". Text, colour and timing arrive through the interface
 * setters before OnShow. Timing comes from SetTime if it was called, and otherwise from the
 * default data. showtime is cleared only in OnInit, so a time that was set once carries over into
 * later shows. OnShow resets the flags and deadlines and then starts the Close coroutine without
 * awaiting it.
 */
using System;
using Cysharp.Threading.Tasks;
using GARMERO.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_Tips_Mono : UI_Logic, IUIText, IUIColor, IUITime
{
    [SerializeField] private TMP_Text Content;
    [SerializeField] private Image BackGround;

    private bool close = false;

    private float _showEndTime;

    private float _showTimeDuration;

    private float _fadeCloseTime;

    private float _fadeCloseDuration;


    private UIData_Tips _uiDataTips;

    private UITimeData? showtime;


    protected override void OnInit()
    {
        base.OnInit();
        _uiDataTips = defaultData as UIData_Tips;
        showtime = null;
    }

    protected override void OnShow()
    {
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
        // Both colours start at zero alpha, so the popup begins invisible and Close fades it in.
        BackGround.color = color.BackGround.Value.SetAlpha(0);
        Content.color = color.Font.Value.SetAlpha(0);
    }

    public void SetTime(UITimeData time)
    {
        showtime = time;
    }

    protected async UniTask Close()
    {
        var endBackGroundColor = _uiDataTips.BackGroundColor;
        var endContent = _uiDataTips.FontColor;

        //保留素材颜色转入新颜色
        Content.color = Content.color.SetAlpha(BackGround.color.a);

        // The loop ends when the show time passes, when the close flag is set, or when the UI
        // token is cancelled. A zero duration skips it entirely.
        while (Time.time < _showEndTime && !close && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.UI))
        {
            // t rises from 0 to 1 over the duration; with a 2 s show time, 0.5 s in gives t =
            // 0.25. Lerping from the current colour each frame makes the approach faster than
            // linear.
            float t = 1f - (_showEndTime - Time.time) / _showTimeDuration;

            BackGround.color = Color.Lerp(BackGround.color, endBackGroundColor, t);
            Content.color = Color.Lerp(Content.color, endContent, t);

            await UniTask.Yield(PlayerLoopTiming.Update,
                GlobalCancel.GetTocken(GlobalCancel.TockenType.UI));
        }

        var target = new Color(0, 0, 0, 0);
        _fadeCloseTime = Time.time + _fadeCloseDuration;
        while (Time.time < _fadeCloseTime && !close && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.UI))
        {
            float t = 1f - (_fadeCloseTime - Time.time) / _fadeCloseDuration;

            BackGround.color = Color.Lerp(BackGround.color, target, t);
            Content.color = Color.Lerp(Content.color, target, t);
            await UniTask.Yield(PlayerLoopTiming.Update,
                GlobalCancel.GetTocken(GlobalCancel.TockenType.UI));
        }

        await UniTask.CompletedTask;
        UIManager.Instance.CloseUI("Tips");
    }

    /// <summary>
    /// Setting close makes either fade loop exit at its next check, which leads straight to
    /// CloseUI.
    /// </summary>
    private void FadeOver()
    {
        close = true;
    }
}

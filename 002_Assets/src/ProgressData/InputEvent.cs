/*
 * A level-pass message carrying completion text, an icon, and a show-message-box flag that
 * defaults to true.
 */
using UnityEngine;

public struct OnGamePassEvent
{
    public string CompelateInfo;
    public Sprite CompelateIcon;

    public bool IsShowMessageBox;
    public OnGamePassEvent(string compelateInfo,Sprite compelateIcon,bool isShowMessageBox=true)
    {
        CompelateInfo = compelateInfo;
        CompelateIcon = compelateIcon;
        IsShowMessageBox = isShowMessageBox;
    }
}

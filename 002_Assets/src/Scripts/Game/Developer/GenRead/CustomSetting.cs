/*
 * Game settings that add aim-and-shoot and screen-aim toggles; both are created as false, so a new
 * settings object starts with them off.
 */
using System;
using GARMERO.Data;
using UnityEngine;

[Serializable]
public class WelvavelGameSetting : GameSetting
{
    /// <summary>
    /// 启用射击并瞄准
    /// </summary>
    [SerializeReference]
    public BoolVariable OpenAimAndShoot;
    /// <summary>
    /// 启用屏幕瞄准
    /// </summary>
    [SerializeReference]
    public BoolVariable OpenScreenAim;
    public WelvavelGameSetting() {
        OpenAimAndShoot = new BoolVariable(false);
        OpenScreenAim = new BoolVariable(false);
    }


}

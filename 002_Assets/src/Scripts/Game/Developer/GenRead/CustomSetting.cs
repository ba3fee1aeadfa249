using System;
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
        OpenAimAndShoot = BoolVariable.Create(false);
        OpenScreenAim = BoolVariable.Create(false);
    }


}

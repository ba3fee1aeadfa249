/*
 * Binds the two setting toggles to the aim-and-shoot and screen-aim setting keys after the base
 * menu wakes.
 */
using GARMERO;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

public class Welvavel_UI_CustomMenu : UI_CustomMenu
{
    public SettingToggleValue AimAndShoot;
    public SettingToggleValue ScreeAim;
    protected override void Awake()
    {
        base.Awake();
        AimAndShoot.BindData("OpenAimAndShoot");
        ScreeAim.BindData("OpenScreenAim");
    }
}

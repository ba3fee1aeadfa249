/*
 * Turns presses on an on-screen button into player input. ButtonType picks the action: OnPress
 * calls its Start method and OnUp calls the matching Cancle method, so every press needs a release
 * to end the action. The aim-and-fire and screen-aim buttons act only when their settings, read on
 * each scene enter, are on; until OnSceneEnter runs, both flags are false.
 */
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_ButtonRemap : MonoBehaviour, ISceneEnter
{
    public ButtonType ButtonType;
    /// <summary>
    /// Holds the finger taken from MultiTouch on press, and -1 after release.
    /// </summary>
    public int FingerId;

    private bool _isOpenAimAndShoot;

    private bool _isOpenAim;

    public void OnPress(BaseEventData baseEventData)
    {
        // A free finger is taken on every press, whatever the button type.
        FingerId = InputManager.Instance.MultiTouch.GetFreeFinger();
        switch (ButtonType)
        {
            case ButtonType.Fire:
                InputManager.Instance.PlayerInput.FireStart();
                break;
            case ButtonType.Jump:
                InputManager.Instance.PlayerInput.JumpStart();
                break;
            case ButtonType.Melee:
                InputManager.Instance.PlayerInput.MeleeStart();
                break;
            case ButtonType.Pick:
                InputManager.Instance.PlayerInput.PickStart();
                break;
            case ButtonType.Reload:
                InputManager.Instance.PlayerInput.ReloadStart();
                break;
            case ButtonType.Rush:
                InputManager.Instance.PlayerInput.RushStart();
                break;
            case ButtonType.Canle:
                InputManager.Instance.PlayerInput.UICancleStart();
                break;
            // Acts as a fire button only when the OpenAimAndShoot setting is on; otherwise the
            // press is ignored.
            case ButtonType.AimFire:
                if (_isOpenAimAndShoot)
                {
                    InputManager.Instance.PlayerInput.FireStart();
                }
                break;
            case ButtonType.Aim:
                if (_isOpenAim)
                {
                    // The event is cast to PointerEventData to get the screen position, so this
                    // case needs a pointer event; press passes true and release passes false.
                    InputManager.Instance.TriggerAim(true, ((PointerEventData)baseEventData).position);
                }
                break;
            case ButtonType.UseFlower:
                InputManager.Instance.PlayerInput.UseFlowerStart();
                break;
            default:
                break;
        }
    }

    public void OnUp(BaseEventData baseEventData)
    {
        // FingerId is reset before the switch, so it becomes -1 even when the button type does
        // nothing.
        FingerId = -1;
        switch (ButtonType)
        {
            case ButtonType.Fire:
                InputManager.Instance.PlayerInput.FireCancle();
                break;
            case ButtonType.Jump:
                InputManager.Instance.PlayerInput.JumpCancle();
                break;
            case ButtonType.Melee:
                InputManager.Instance.PlayerInput.MeleeCancle();
                break;
            case ButtonType.Pick:
                InputManager.Instance.PlayerInput.PickCancle();
                break;
            case ButtonType.Reload:
                InputManager.Instance.PlayerInput.ReloadCancle();
                break;
            case ButtonType.Rush:
                InputManager.Instance.PlayerInput.RushCancle();
                break;
            case ButtonType.Canle:
                InputManager.Instance.PlayerInput.UICancleCancle();
                break;
            case ButtonType.AimFire:
                // Firing ends only under the same setting that let the press start it.
                if (_isOpenAimAndShoot)
                {
                    InputManager.Instance.PlayerInput.FireCancle();
                }
                break;
            case ButtonType.Aim:
                if (_isOpenAim)
                {
                    InputManager.Instance.TriggerAim(false, ((PointerEventData)baseEventData).position);
                }
                break;
            case ButtonType.UseFlower:
                InputManager.Instance.PlayerInput.UseFlowerCancle();
                break;
            default:
                break;
        }
    }

    public void OnSceneEnter(SceneType sceneType)
    {
        // The settings are read only here, so a change takes effect at the next scene enter.
        _isOpenAimAndShoot = GameSetting.GetSetting<bool>("OpenAimAndShoot");
        _isOpenAim = GameSetting.GetSetting<bool>("OpenScreenAim");
    }
}

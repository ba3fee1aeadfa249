/*
 * Wraps the generated PlayerInputActions asset. It registers itself as the callback target for the
 * Daifu and UI maps, turns each callback phase into a Start or Cancle call, and raises the
 * matching public event. ClickStart and ClickCancle check the UI map; every other Start/Cancle
 * method returns early unless the Daifu map is enabled. The constructor subscribes its own
 * handlers to five event pairs, so the IsFire, IsRun, IsJump, IsMelee and IsReload flags mirror
 * held buttons for polling. OnPoint feeds MousePos, which MouseScreenDrag turns into deltas while
 * a click is held.
 */
using System;
using GARMERO.GameProgress;
using GARMERO.Utility;
using UnityEngine;
using UnityEngine.InputSystem;
using DeviceType = GARMERO.GameProgress.DeviceType;

public class PlayerInputWrapper : IDisposable, PlayerInputActions.IDaifuActions, PlayerInputActions.IUIActions
{
    private PlayerInputActions _playerInputActions;
    private UtilityPoint _utilityPoint;
    private MultiTouch _multiTouch;
    private Vector2 _beforePress;

    public Vector2 MousePos;
    public bool IsRun;
    public bool IsFire;
    public bool IsJump;
    public bool IsMelee;
    public bool IsReload;
    public bool IsClick;

    /// <summary>
    /// Reading has a side effect: the baseline moves to the current position, so each movement is
    /// counted once, and a second read in the same frame returns zero.
    /// </summary>
    public Vector2 MouseScreenDrag
    {
        get
        {
            if (!IsClick)
                return Vector2.zero;
            // Baseline minus current is the reverse of pointer motion. For example, baseline
            // (100,50) and MousePos (90,50) give (10,0), scaled to (100,0).
            Vector2 drag = _beforePress - MousePos;
            _beforePress = MousePos;
            return drag * 10f;
        }
    }

    /// <summary>
    /// Only the five flag-backed actions count; click, pick, squat and flower are not tracked.
    /// </summary>
    public bool IsAnyPress => IsFire || IsJump || IsRun || IsMelee || IsReload;

    public bool PlayerEnabled => _playerInputActions.Daifu.enabled;

    public bool UIEnabled => _playerInputActions.UI.enabled;

    public PlayerInputWrapper()
    {
        _playerInputActions = new PlayerInputActions();
        _utilityPoint = new UtilityPoint();
        _multiTouch = new MultiTouch();
        // SetCallbacks routes each action's callbacks to this instance's On... methods, which is
        // why the class implements both interfaces.
        _playerInputActions.Daifu.SetCallbacks(this);
        _playerInputActions.UI.SetCallbacks(this);

        // Multicast delegates run in subscription order, so these flag updates happen before
        // handlers added later.
        onFireStart += () => IsFire = true;
        onRushStart += () => IsRun = true;
        onJumpStart += () => IsJump = true;
        onMeleeStart += () => IsMelee = true;
        onReloadStart += () => IsReload = true;
        onFireCancle += () => IsFire = false;
        onRushCancle += () => IsRun = false;
        onJumpCancle += () => IsJump = false;
        onMeleeCancle += () => IsMelee = false;
        onReloadCancle += () => IsReload = false;
    }

    public void Enable()
    {
        _playerInputActions.Daifu.Enable();
        _playerInputActions.UI.Enable();
        _playerInputActions.Enable();
    }

    /// <summary>
    /// Only the Daifu map is turned off, so UI input keeps working.
    /// </summary>
    public void Disable()
    {
        _playerInputActions.Daifu.Disable();
        // A cancel callback that arrives while Daifu is disabled is dropped by the enabled check,
        // so the held flags are cleared directly to avoid stale true values.
        IsFire = false;
        IsRun = false;
        IsJump = false;
        IsMelee = false;
        IsReload = false;
    }

    public void Dispose()
    {
        // Callbacks are removed before disabling. The asset is disposed at the end, so the wrapper
        // must not be used afterwards.
        _playerInputActions.Daifu.RemoveCallbacks(this);
        _playerInputActions.UI.RemoveCallbacks(this);
        _playerInputActions.Daifu.Disable();
        _playerInputActions.UI.Disable();
        _playerInputActions.Disable();
        IsFire = false;
        IsRun = false;
        IsJump = false;
        IsMelee = false;
        IsReload = false;
        _playerInputActions.Disable();
        _playerInputActions.Dispose();
    }

    public bool IsPressUI()
    {
        return _utilityPoint.IsPointerOverGameObject();
    }

    public event Action onFireStart;
    public event Action onFireCancle;
    public event Action onJumpStart;
    public event Action onJumpCancle;
    public event Action onRushStart;
    public event Action onRushCancle;
    public event Action onPickStart;
    public event Action onPickCancle;
    public event Action onReloadStart;
    public event Action onReloadCancle;
    public event Action onSquatStart;
    public event Action onSquatCancle;
    public event Action onMeleeStart;
    public event Action onMeleeCancle;
    public event Action onUICancleStart;
    public event Action onUICancleCancle;
    public event Action onClickStart;
    public event Action onClickCancle;
    public event Action onUseFlowerStart;
    public event Action onUseFlowerCancle;
    /// <summary>
    /// The int is the sign of one stick axis, either -1 or 1.
    /// </summary>
    public event Action<int> onExchangeWeaponStart;
    public event Action<int> onExchangeArmorStart;

    /// <summary>
    /// The method is public, so it can be called directly as well as from OnFire; the same Daifu
    /// check applies either way.
    /// </summary>
    public void FireStart()
    {
        if (!_playerInputActions.Daifu.enabled)
            return;
        Debug_M.Log("FireStart");
        onFireStart?.Invoke();
    }

    public void FireCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onFireCancle?.Invoke();
    }

    public void JumpStart()
    {
        if (_playerInputActions.Daifu.enabled)
            onJumpStart?.Invoke();
    }

    public void JumpCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onJumpCancle?.Invoke();
    }

    public void RushStart()
    {
        if (_playerInputActions.Daifu.enabled)
            onRushStart?.Invoke();
    }

    public void RushCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onRushCancle?.Invoke();
    }

    public void PickStart()
    {
        if (_playerInputActions.Daifu.enabled)
            onPickStart?.Invoke();
    }

    public void PickCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onPickCancle?.Invoke();
    }

    public void ReloadStart()
    {
        if (_playerInputActions.Daifu.enabled)
            onReloadStart?.Invoke();
    }

    public void ReloadCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onReloadCancle?.Invoke();
    }

    public void SquatStart()
    {
        if (_playerInputActions.Daifu.enabled)
            onSquatStart?.Invoke();
    }

    public void SquatCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onSquatCancle?.Invoke();
    }

    public void MeleeStart()
    {
        if (_playerInputActions.Daifu.enabled)
            onMeleeStart?.Invoke();
    }

    public void MeleeCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onMeleeCancle?.Invoke();
    }

    /// <summary>
    /// This is gated by the Daifu map, not the UI map, so it does nothing after Disable even though
    /// the UI map stays on.
    /// </summary>
    public void UICancleStart()
    {
        if (_playerInputActions.Daifu.enabled)
            onUICancleStart?.Invoke();
    }

    public void UICancleCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onUICancleCancle?.Invoke();
    }

    public void ClickStart()
    {
        if (!_playerInputActions.UI.enabled)
            return;
        // Setting the baseline to the press point makes the first drag read measure from where the
        // click began.
        _beforePress = MousePos;
        IsClick = true;
        onClickStart?.Invoke();
    }

    public void ClickCancle()
    {
        if (!_playerInputActions.UI.enabled)
            return;
        // With IsClick false, MouseScreenDrag returns zero and its baseline stops updating.
        IsClick = false;
        onClickCancle?.Invoke();
    }

    public void ExchangeWeaponStart(int dir)
    {
        if (_playerInputActions.Daifu.enabled)
            onExchangeWeaponStart?.Invoke(dir);
    }

    public void ExchangeArmorStart(int dir)
    {
        if (_playerInputActions.Daifu.enabled)
            onExchangeArmorStart?.Invoke(dir);
    }

    public void UseFlowerStart()
    {
        if (_playerInputActions.Daifu.enabled)
            onUseFlowerStart?.Invoke();
    }

    public void UseFlowerCancle()
    {
        if (_playerInputActions.Daifu.enabled)
            onUseFlowerCancle?.Invoke();
    }

    public Vector2 Horizontal
    {
        get
        {
            // On Windows the vector is read from the Horizontal action each time the property is
            // read.
            if (GameEntryBase.Instance.NowDevice == DeviceType.Windows)
                return _playerInputActions.Daifu.Horizontal.ReadValue<Vector2>();
            // On other devices the value is built from JoystickLeft.positionX and positionY
            // instead of the Input System.
            return new Vector2(JoystickLeft.positionX, JoystickLeft.positionY);
        }
    }

    /// <summary>
    /// Left empty because movement is polled through Horizontal rather than pushed.
    /// </summary>
    public void OnHorizontal(InputAction.CallbackContext context)
    {
    }

    public void OnMousePos(InputAction.CallbackContext context)
    {
    }

    /// <summary>
    /// Only the started and canceled phases are used, so the performed phase is ignored and hold
    /// length does not matter.
    /// </summary>
    public void OnFire(InputAction.CallbackContext context)
    {
        if (context.started)
            FireStart();
        if (context.canceled)
            FireCancle();
    }

    public void OnMelee(InputAction.CallbackContext context)
    {
        if (context.started)
            MeleeStart();
        if (context.canceled)
            MeleeCancle();
    }

    public void OnRush(InputAction.CallbackContext context)
    {
        if (context.started)
            RushStart();
        if (context.canceled)
            RushCancle();
    }

    public void OnJump(InputAction.CallbackContext context)
    {
        if (context.started)
            JumpStart();
        if (context.canceled)
            JumpCancle();
    }

    public void OnReload(InputAction.CallbackContext context)
    {
        if (context.started)
            ReloadStart();
        if (context.canceled)
            ReloadCancle();
    }

    public void OnBag(InputAction.CallbackContext context)
    {
    }

    public void OnPick(InputAction.CallbackContext context)
    {
        if (context.started)
            PickStart();
        if (context.canceled)
            PickCancle();
    }

    public void OnItemClick(InputAction.CallbackContext context)
    {
        if (context.started)
            ClickStart();
        if (context.canceled)
            ClickCancle();
    }

    public void OnScreenPress(InputAction.CallbackContext context)
    {
    }

    /// <summary>
    /// The two axes are handled independently, so a diagonal can switch both. For example, (0.8,
    /// -0.3) gives weapon 1 and armor -1, while (0.05, 0.5) only switches armor.
    /// </summary>
    public void OnExChangeWeapon(InputAction.CallbackContext context)
    {
        Vector2 value = context.ReadValue<Vector2>();
        // The 0.1 threshold also keeps zero away from Mathf.Sign, which would return 1 for it.
        if (context.performed && Mathf.Abs(value.x) > 0.1f)
        {
            int weaponDir = (int)Mathf.Sign(value.x);
            ExchangeWeaponStart(weaponDir);
            Debug_M.Log($"切换武器:{weaponDir}");
        }
        if (context.performed && Mathf.Abs(value.y) > 0.1f)
        {
            int armorDir = (int)Mathf.Sign(value.y);
            ExchangeArmorStart(armorDir);
            Debug_M.Log($"切换护甲:{armorDir}");
        }
    }

    public void OnUseFlower(InputAction.CallbackContext context)
    {
        if (context.started)
            UseFlowerStart();
        if (context.canceled)
            UseFlowerCancle();
    }

    public void OnNavigate(InputAction.CallbackContext context)
    {
    }

    public void OnSubmit(InputAction.CallbackContext context)
    {
    }

    /// <summary>
    /// Only the started phase is forwarded; nothing here raises onUICancleCancle.
    /// </summary>
    public void OnCancel(InputAction.CallbackContext context)
    {
        if (context.started)
            UICancleStart();
        Debug_M.Log("OnCancel");
    }

    /// <summary>
    /// Every phase overwrites MousePos, so it always holds the latest pointer position.
    /// </summary>
    public void OnPoint(InputAction.CallbackContext context)
    {
        MousePos = context.ReadValue<Vector2>();
        Debug_M.Log("OnPoint");
    }

    /// <summary>
    /// Only logs; click handling goes through OnItemClick.
    /// </summary>
    public void OnClick(InputAction.CallbackContext context)
    {
        Debug_M.Log("OnClick");
    }

    public void OnScrollWheel(InputAction.CallbackContext context)
    {
        Debug_M.Log("OnScroll");
    }

    public void OnMiddleClick(InputAction.CallbackContext context)
    {
        Debug_M.Log("OnMid");
    }

    public void OnRightClick(InputAction.CallbackContext context)
    {
    }

    public void OnTrackedDevicePosition(InputAction.CallbackContext context)
    {
    }

    public void OnTrackedDeviceOrientation(InputAction.CallbackContext context)
    {
    }
}
